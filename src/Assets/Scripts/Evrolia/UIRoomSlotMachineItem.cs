/*
 * Displays one slot-machine room entry: either a no-game placeholder, or the game panel with a
 * player count and two jackpot numbers. SetSlotInfo is the entry point for real data. For the
 * dragon game it parses the private JSON and tweens each jackpot from the number currently shown
 * to the new value. When m_IsNeedUseFake is set, OnEnable instead seeds fixed numbers and starts
 * an endless chain of random tweens for each jackpot, and real jackpot updates are ignored.
 * OnDisable stops that chain by killing and dropping the shared tween list.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia {
    /// <summary>
    /// 控制GUI上每一个item显示内容
    /// </summary>
    internal sealed class UIRoomSlotMachineItem : MonoBehaviour {

        /// <summary>
        /// Shown when a game is present; SetHaveGame always sets it to the opposite state of
        /// m_NoGameAndHideRoot.
        /// </summary>
        [SerializeField] private UnityEngine.GameObject m_HaveGameAndShowRoot;

        [SerializeField] private UnityEngine.GameObject m_NoGameAndHideRoot;

        /// <summary>
        /// Exposed read-only through id; the code here never writes it, so it keeps its serialized
        /// value.
        /// </summary>
        [SerializeField] private string m_CurGameId = "-1";

        [SerializeField] private UnityEngine.GameObject m_HaveGamePSRootGo;

        /// <summary>
        /// 上方的次奖金池
        /// </summary>
        [SerializeField] private UIGame17ImageNumberText m_TopImgText;

        /// <summary>
        /// 下方的主奖金池
        /// </summary>
        [SerializeField] private UIGame17ImageNumberText m_BotImgText;

        /// <summary>
        /// 总参与人数
        /// </summary>
        [SerializeField] private UnityEngine.UI.Text m_TotalPlayerText;

        /// <summary>
        /// 是否需要用假数据做关系跳动 只有当真正初始化的时候才应该设置为true
        /// </summary>
        [SerializeField] private bool m_IsNeedUseFake;

        /// <summary>
        /// The running count-up tweens for the two jackpots, kept so that the next update can kill
        /// the running one before starting another.
        /// </summary>
        private DG.Tweening.Tweener _topTextTweener;
        private DG.Tweening.Tweener _botTextTweener;

        /// <summary>
        /// The live fake-jump tweens. Null means no fake animation is running, and it also makes
        /// FakeJump stop scheduling further steps.
        /// </summary>
        private List<Tween> _countJumpTweenLst;
        internal string id => m_CurGameId;

        private void ShowDragonJackpot(string privateData) {
            var data = JsonUtility.FromJson<ClientProto.Dragon5SoltInfo>(privateData);
            // Real jackpot values are skipped while fake numbers animate, so the two animations
            // never write to the same text.
            if (!m_IsNeedUseFake) {
                if (m_TopImgText != null) {
                    _topTextTweener = JumpToValue(m_TopImgText, data.grandJackpot, _topTextTweener);
                }

                if (m_BotImgText != null) {
                    _botTextTweener = JumpToValue(m_BotImgText, data.majorJackPot, _botTextTweener);
                }
            }
        }

        private void OnDisable() {
            if (_countJumpTweenLst != null) {
                foreach (var t in _countJumpTweenLst) {
                    t.Kill();
                }

                _countJumpTweenLst = null;
            }
        }

        /// <summary>
        /// 兑换后 需要显示我的老虎机
        /// </summary>
        internal void ShowNoGame() {
            SetHaveGame(false);
        }

        /// <summary>
        /// 显示图片
        /// </summary>
        private void SetHaveGame(bool haveGame) {
            if (m_NoGameAndHideRoot != null) {
                m_NoGameAndHideRoot.SetActive(!haveGame);
            }

            if (m_HaveGameAndShowRoot != null) {
                m_HaveGameAndShowRoot.SetActive(haveGame);
            }

            if (m_HaveGamePSRootGo != null) {
                m_HaveGamePSRootGo.SetActive(haveGame);
            }
        }

        /// <summary>
        /// Counts from whatever number the text shows now (0 if it does not parse) to targetValue
        /// over Global.CountingJumpTime, flooring each step. For example, text 1000 and target 5000
        /// shows 1000 rising to 5000. The returned tween replaces the caller's field.
        /// </summary>
        private Tweener JumpToValue(UIGame17ImageNumberText jumpText, long targetValue, Tweener tweener) {
            if (tweener != null) {
                tweener.Kill();
            }

            long value = 0;
            long.TryParse(jumpText.text, out value);
            tweener = DOTween
                .To(
                    counted => {
                        long t = (long)Mathf.Floor(counted);
                        jumpText.text = t.ToString();
                    }, value, targetValue,
                    Global.CountingJumpTime)
                .OnComplete(() => { tweener = null; });
            return tweener;
        }

        internal void SetSlotInfo(ClientProto.SoltUnitInfo info) {
            // A null info means the slot has no game, so only the placeholder is shown.
            if (info == null) {
                SetHaveGame(false);
                return;
            }

            SetHaveGame(true);
            if (m_TotalPlayerText != null) {
                m_TotalPlayerText.text = info.playerCnt.ToString();
            }

            // Only the dragon game's private data is parsed as jackpot JSON; other games show just
            // the player count.
            if (info.gameId.CompareTo(UIRoomSlotMachine.GameDragonId) == 0) {
                //龙之领域
                ShowDragonJackpot(info.privateData);
            }
        }

        private void OnEnable() {
            if (m_IsNeedUseFake) {
                // The list must exist before FakeJump runs, because FakeJump returns at once while
                // it is null.
                _countJumpTweenLst = new List<Tween>();
                if (m_TopImgText != null) {
                    m_TopImgText.text = 876354290.ToString();
                    FakeJump(m_TopImgText, 876354290);
                }

                if (m_BotImgText != null) {
                    m_BotImgText.text = 53214795.ToString();
                    FakeJump(m_BotImgText, 53214795);
                }
            }
        }

        /// <summary>
        /// 让每一个上升的值都能够跳动一下
        /// </summary>
        /// <param name="jumpText"></param>
        private void FakeJump(UIGame17ImageNumberText jumpText, int baseValue) {
            if (_countJumpTweenLst == null) {
                return;
            }

            int textInt = 0;
            int maxInt = 7777777;
            int.TryParse(jumpText.text, out textInt);

            int symbol = 0;
            // Random.Range with ints excludes the max, so the step is 1 to 7777776. The random
            // delay of 0 to 1 second staggers the two jackpots.
            int value = UnityEngine.Random.Range(1, maxInt);
            float delay = UnityEngine.Random.Range(0f, 1f);
            // Once the shown value drifts more than maxInt from baseValue, the step is forced back
            // toward it. For example, base 53214795 and text 61000000 differ by 7785205, so the
            // step becomes negative.
            if (Mathf.Abs(textInt - baseValue) > maxInt) {
                value *= textInt - baseValue > 0 ? -1 : 1;
            } else {
                // Range(-3, 7) yields -3 to 6. Seven of those ten values are non-negative, so
                // about 70% of steps go up.
                symbol = UnityEngine.Random.Range(-3, 7);
                symbol = symbol >= 0 ? 1 : -1;
                value *= symbol;
            }

            var willValue = textInt + value;

            Tween newTween = null;
            newTween = DOTween.To(
                counted => { jumpText.text = Mathf.RoundToInt(counted).ToString(); },
                    textInt, willValue, Global.CountingJumpTime)
                .SetEase(Ease.Linear)
                .SetDelay(delay).OnComplete(() => {
                    // On completion the step leaves the list and the next step is scheduled,
                    // forming a chain that runs until OnDisable nulls the list.
                    jumpText.text = Mathf.RoundToInt(willValue).ToString();
                    _countJumpTweenLst.Remove(newTween);

                    FakeJump(jumpText, baseValue);
                });
            _countJumpTweenLst.Add(newTween);
        }
    }
}
