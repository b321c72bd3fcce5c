/*
 * Drives a dragon-choice screen built twice, as a horizontal and a vertical layout, and keeps both
 * in step. Buttons in either layout report their index to OnDragonSelected, which maps it to a key
 * in Game17Dat.C_CHOICE_DRAGON and hands that key to UIGame17NewRoot. SetFreeGameAllowTime starts
 * a looping button flicker, stops any running effect and shows the count. SetDragonEffectOn then
 * finds the chosen key's index and runs a timed coroutine that highlights that dragon, plays
 * full-screen particles, hides both UI roots and calls back. While the particles play, LateUpdate
 * records their time so a whirl event can resume the other layout's particles from the same point.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Evrolia;
using DG.Tweening;

namespace Game17New
{
    public sealed class UIGame17NewChoiceDragonPage : MonoBehaviour
    {
        /// <summary>
        /// Source of layout-switch events; Start subscribes OnWhirlEvent to it.
        /// </summary>
        [SerializeField] UIWhirlScp m_whirlScp;

        /// <summary>
        /// Indexed by the chosen key's position in C_CHOICE_DRAGON, so its order must match that
        /// array.
        /// </summary>
        [SerializeField] Sprite[] m_DragonSpt;

        [Header("Horizontal")]
        [SerializeField] Image m_MidDragonSptH;
        /// <summary>
        /// Button i stands for C_CHOICE_DRAGON[i]. StartDragonEffect indexes the vertical buttons
        /// and both off-image arrays with the same i, so they need at least this array's length.
        /// </summary>
        [SerializeField] Button[] m_ChoiceDragonButton;
        [SerializeField] GameObject[] m_DragonOffImgGoH;
        [SerializeField] UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;
        [SerializeField] GameObject m_UIRootH;
        [SerializeField] ParticleSystem m_FullScreenPSH;

        [Header("Vertical")]
        [Space(10f)]
        [SerializeField] Image m_MidDragonSptV;
        [SerializeField] Button[] m_ChoiceDragonButtonV;
        [SerializeField] GameObject[] m_DragonOffImgGoV;
        [SerializeField] UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;
        [SerializeField] GameObject m_UIRootV;
        [SerializeField] ParticleSystem m_FullScreenPSV;

        /// <summary>
        /// Holds the coroutine started by SetDragonEffectOn so StopAnimation can halt it.
        /// </summary>
        private Coroutine _curAniCor = null;    //再生中のコルーチン用
        private Coroutine _curAniCorV = null;   //再生中のコルーチン用

        Color _btnDefaultCol = Color.white;
        /// <summary>
        /// Opaque grey, used for unchosen buttons and as the far end of the flicker.
        /// </summary>
        Color _btnFlickCol = new Color(  0.5f, 0.5f, 0.5f, 1f);
        /// <summary>
        /// Flicker tweens built by BtnReset; they are killed before rebuilding or highlighting, so
        /// loops never stack.
        /// </summary>
        List<Tweener> _btnFlickTwLst = new List<Tweener>();

        /// <summary>
        /// Last playback time of whichever full-screen particle system is playing; LateUpdate
        /// writes it and OnWhirlEvent reads it.
        /// </summary>
        public float psPlaybackTime;

        private void Start()
        {
            if (m_ChoiceDragonButton != null)
            {
                for (int i = 0; i < m_ChoiceDragonButton.Length; ++i)
                {
                    // Copies the loop variable so each listener captures its own index rather than
                    // the shared loop counter.
                    int index = i;

                    m_ChoiceDragonButton[i].onClick.AddListener(delegate{ OnDragonSelected(index); });
                }
            }

            if(m_ChoiceDragonButtonV != null)
            {
                for (int i = 0; i < m_ChoiceDragonButtonV.Length; ++i)
                {
                    int index = i;

                    m_ChoiceDragonButtonV[i].onClick.AddListener(delegate { OnDragonSelected(index); });
                }
            }

            if(m_whirlScp != null)
            {
                m_whirlScp.AddWhirlListener(OnWhirlEvent);
            }

            // Both particle objects start inactive, so OnWhirlEvent's activeSelf checks treat them
            // as idle until an effect runs.
            m_FullScreenPSH.Stop();
            m_FullScreenPSH.gameObject.SetActive(false);

            m_FullScreenPSV.Stop();
            m_FullScreenPSV.gameObject.SetActive(false);

            psPlaybackTime = 0;
        }

        //ドラゴン選択演出開始
        internal void SetDragonEffectOn(string dragonKey, System.Action finish)
        {
            //0スタートなので-1からスタートしておきます
            int dragonIndex = -1;
            //ドラゴンの種類
            for (int i = 0; i < Evrolia.Game17Dat.C_CHOICE_DRAGON.Length && dragonIndex == -1; ++i)
            {
                //定数配列内で一致する文字列がある場合は終了する
                if (dragonKey == Evrolia.Game17Dat.C_CHOICE_DRAGON[i])
                {
                    // The loop condition ends the search at the first match, so a duplicated key
                    // resolves to its lowest index.
                    dragonIndex = i;
                }
            }

            //コルーチン呼び出し
            _curAniCor = StartCoroutine(StartDragonEffect(dragonIndex, finish));
        }

        private void OnDragonSelected(int index)
        {
            // Ignores buttons with no matching key, e.g. a fifth button when only four keys exist.
            if (index < 0 || index >= Evrolia.Game17Dat.C_CHOICE_DRAGON.Length)
            {
                return;
            }

            // The root receives the key string, not the index.
            UIGame17NewRoot.Instance.ChooseDragon(Evrolia.Game17Dat.C_CHOICE_DRAGON[index]);
        }

        //フリーゲーム獲得枚数をセット
        internal void SetFreeGameAllowTime(int time)
        {
            // BtnReset hides the middle dragon and restarts the flicker, and StopAnimation halts a
            // running effect coroutine.
            BtnReset();
            StopAnimation();

            SetFreeGameAllowTimeAtSelect(time);
        }

        /// <summary>
        /// Both systems are activated together, so activeSelf means an effect is running. The
        /// outgoing system stops, and the incoming one restarts and is simulated forward without
        /// children: at 1.3 s, the vertical system is advanced from 0 to 1.3 s, then plays on.
        /// </summary>
        void OnWhirlEvent(UIWhirlScp.EnWhirlType direction)
        {
            if (direction == UIWhirlScp.EnWhirlType.Vertical)
            {
                if (m_FullScreenPSH.gameObject.activeSelf)
                {
                    m_FullScreenPSH.Stop();

                    m_FullScreenPSV.Simulate(psPlaybackTime, false, true);
                    m_FullScreenPSV.Play();
                }
            }
            else
            {
                if (m_FullScreenPSV.gameObject.activeSelf)
                {
                    m_FullScreenPSV.Stop();

                    m_FullScreenPSH.Simulate(psPlaybackTime, false, true);
                    m_FullScreenPSH.Play();
                }
            }
        }

        /// <summary>
        /// Runs after every Update, so the stored time is this frame's. The horizontal system wins
        /// when both play.
        /// </summary>
        private void LateUpdate()
        {
            if (m_FullScreenPSH.gameObject.activeSelf && m_FullScreenPSH.isPlaying)
            {
                psPlaybackTime = m_FullScreenPSH.time;
            }
            else if (m_FullScreenPSV.gameObject.activeSelf && m_FullScreenPSV.isPlaying)
            {
                psPlaybackTime = m_FullScreenPSV.time;
            }
        }

        /// <summary>
        /// Timeline: at 0 s the choice is highlighted, at 1 s particles start, at 3 s the roots
        /// hide, and at 4 s particles stop and finish runs.
        /// </summary>
        private IEnumerator StartDragonEffect(int selectDragon, System.Action finish)
        {
            // Flicker tweens must die first, or they would keep overwriting the colours set below.
            for (int i = 0; i < _btnFlickTwLst.Count; ++i)
            {
                _btnFlickTwLst[i].Kill();
            }
            _btnFlickTwLst.Clear();

            bool isSelected = false;

            //非選択の色をセット
            for (int i = 0; i < m_ChoiceDragonButton.Length; ++i)
            {
                // With selectDragon 1, button 1 turns white with its off image hidden, and every
                // other button turns grey with its off image shown.
                isSelected = (i == selectDragon);

                // Each button needs children named "image_bg" and "image_text" holding an Image.
                m_ChoiceDragonButton[i].transform.Find("image_bg").GetComponent<Image>().color = (isSelected) ? _btnDefaultCol : _btnFlickCol;
                m_ChoiceDragonButton[i].transform.Find("image_text").GetComponent<Image>().color = (isSelected) ? _btnDefaultCol : _btnFlickCol;

                m_ChoiceDragonButtonV[i].transform.Find("image_bg").GetComponent<Image>().color = (isSelected) ? _btnDefaultCol : _btnFlickCol;
                m_ChoiceDragonButtonV[i].transform.Find("image_text").GetComponent<Image>().color = (isSelected) ? _btnDefaultCol : _btnFlickCol;

                m_DragonOffImgGoH[i].SetActive(!isSelected);
                m_DragonOffImgGoV[i].SetActive(!isSelected);
            }

            m_MidDragonSptH.sprite = m_DragonSpt[selectDragon];
            m_MidDragonSptH.gameObject.SetActive(true);

            m_MidDragonSptV.sprite = m_DragonSpt[selectDragon];
            m_MidDragonSptV.gameObject.SetActive(true);

            yield return new WaitForSeconds(1.0f);

            m_FullScreenPSH.gameObject.SetActive(true);
            m_FullScreenPSH.Play();

            m_FullScreenPSV.gameObject.SetActive(true);
            m_FullScreenPSV.Play();

            yield return new WaitForSeconds(2.0f);

            //UIRootはこのタイミングで非表示に
            m_UIRootH.SetActive(false);
            // The roots are hidden while the particles still cover the screen, so the swap is not
            // seen.
            m_UIRootV.SetActive(false);

            yield return new WaitForSeconds(1.0f);

            //演出終了処理
            m_FullScreenPSH.Stop();
            m_FullScreenPSH.gameObject.SetActive(false);

            m_FullScreenPSV.Stop();
            m_FullScreenPSV.gameObject.SetActive(false);

            // finish may be null; the effect then ends silently.
            if (finish != null)
            {
                finish();
            }
        }

        private Tweener FlickBtn(Image btnImg)
        {
            btnImg.color = _btnDefaultCol;

            // Fades linearly white to grey over 1.5 s, ping-ponging forever after a 0.5 s delay,
            // so one white-grey-white cycle takes 3 s. The tween is returned so the caller can
            // kill it.
            return btnImg.DOColor(_btnFlickCol, 1.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).SetDelay(0.5f);
        }

        private void BtnReset()
        {
            m_MidDragonSptH.gameObject.SetActive(false);
            m_MidDragonSptV.gameObject.SetActive(false);

            if (_btnFlickTwLst.Count > 0)
            {
                _btnFlickTwLst.ForEach(a => a.Kill());
                _btnFlickTwLst.Clear();
            }

            // Each button adds two tweens, for its background and its text.
            for (int i = 0; i < m_ChoiceDragonButton.Length; ++i)
            {
                _btnFlickTwLst.Add( FlickBtn(m_ChoiceDragonButton[i].transform.Find("image_bg").GetComponent<Image>()));
                _btnFlickTwLst.Add( FlickBtn(m_ChoiceDragonButton[i].transform.Find("image_text").GetComponent<Image>()));
            }

            for (int i = 0; i < m_ChoiceDragonButtonV.Length; ++i)
            {
                _btnFlickTwLst.Add( FlickBtn(m_ChoiceDragonButtonV[i].transform.Find("image_bg").GetComponent<Image>()));
                _btnFlickTwLst.Add( FlickBtn(m_ChoiceDragonButtonV[i].transform.Find("image_text").GetComponent<Image>()));
            }
        }

        /// <summary>
        /// The count is hidden when zero or negative, but its text is still written. Missing or
        /// destroyed text components are skipped.
        /// </summary>
        internal void SetFreeGameAllowTimeAtSelect(int time)
        {
            if (m_FreeGameAllowTimeAtSelectText)
            {
                m_FreeGameAllowTimeAtSelectText.gameObject.SetActive(time > 0);
                m_FreeGameAllowTimeAtSelectText.text = time.ToString();
            }

            if (m_FreeGameAllowTimeAtSelectTextV)
            {
                m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive(time > 0);
                m_FreeGameAllowTimeAtSelectTextV.text = time.ToString();
            }
        }

        //再生中のコルーチンを止める
        internal void StopAnimation()
        {
            // Only halts the coroutine. Colours, particles and roots stay as the effect left them,
            // and the field keeps its old reference.
            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }
            if (_curAniCorV != null)
            {
                StopCoroutine(_curAniCorV);
            }
        }
    }
}
