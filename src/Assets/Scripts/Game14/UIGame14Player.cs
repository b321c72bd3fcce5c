/*
 * Drives one seat widget on the Game14 table: head, name, coin total, remaining-card badge, played
 * cards, turn countdown, pass marker, seat number and the round-result bubble. The room and server
 * handlers call in with seat indices, RoomMember data and chair status, and the widget pulls
 * shared data from UIGame14Root: seat transforms, digit and card sprites, arrow sprites and the
 * local seat number. Seat rotation moves the widget through consecutive seat transforms with a
 * DOTween sequence tagged "Move" or "MoveS" plus mCurPosition, and the snap-to-place methods kill
 * that sequence by the same id. The turn countdown is armed by ShowTurnTimer or ShowBombIf and
 * drained every frame by Update. Many public methods only forward to another, so most state
 * changes live in a few bodies.
 */
namespace Game14
{
    using System.Collections;
    using System.Collections.Generic;
    using Big2Proto;
    using ClientProto;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class UIGame14Player : MonoBehaviour
    {
        /// <summary>
        /// Head icon id as a string; defaults to "0", is set from the member and reset to "0" when
        /// the local seat empties.
        /// </summary>
        private string mHead = "0";

        /// <summary>
        /// Copy of the occupant's name, icon and jetton that the profile page receives when the
        /// head is clicked; SetPlayerMoney and SetOhterMoney overwrite jetton with the new total.
        /// </summary>
        private RoomMember mRoomMember = new RoomMember();

        private string mID = string.Empty;

        private string mName = string.Empty;

        [HideInInspector]
        public int mCurPosition = -1;

        [SerializeField]
        private Image head;

        [SerializeField]
        private Button sit;

        [SerializeField]
        private Image time;

        [SerializeField]
        private Text coin;

        [SerializeField]
        private Text playerName;

        [SerializeField]
        private GameObject pass;

        [SerializeField]
        private GameObject singleCard;

        [SerializeField]
        private GameObject doubleCard;

        [SerializeField]
        private GameObject fiveCard;

        [SerializeField]
        private GameObject seatParent;

        [SerializeField]
        private GameObject waitImg;

        [SerializeField]
        private Image sitTableNum;

        [SerializeField]
        private Image sitNameNum;

        [SerializeField]
        private Sprite[] numImg;

        [SerializeField]
        private Transform cardNormal;

        [SerializeField]
        private Vector3 Endpoint;

        [SerializeField]
        private Vector3 EndpointS;

        /// <summary>
        /// Total seconds for a seat rotation, split evenly over the hops in the path.
        /// </summary>
        private float PLAYER_MOVE_TIME = 1f;

        [HideInInspector]
        public int selfSit = -1;

        [HideInInspector]
        public bool isHavePop;

        [SerializeField]
        private GameObject CardNum;

        [SerializeField]
        private Transform mPlayerPosition;

        [HideInInspector]
        public int myCardNum = 13;

        [SerializeField]
        private Text myBet;

        [SerializeField]
        private Image Arrow;

        [SerializeField]
        private GameObject ImgCoin;

        [SerializeField]
        private GameObject winEffect;

        [SerializeField]
        private GameObject myDataOBj;

        private PlayerMode mMode;

        private int dealCardNum;

        [SerializeField]
        private Button mHeadButton;

        private int mRoomId;

        [SerializeField]
        private UIGame14Talk mTalk;

        [SerializeField]
        private GameObject arrow;

        private long mCurMoney;

        private int mySelfSit = -1;

        private float countD;

        private float originalTime;

        private bool gameStar;

        private Vector3 headTarget = new Vector3(47f, -90f, 0f);

        private Vector2 headRecive = new Vector3(480f, 8f, 0f);

        private Vector3 headTargetS = new Vector3(197f, -790f, 0f);

        private Vector3 headReciveS = new Vector3(495f, -581f, 0f);

        private bool isGaming;

        /// <summary>
        /// Assigns seat index and home layout seat, and places the widget on the "S" layout: seat
        /// transform GetPostionS(set), or mPlayerPosition when postion is -1. For example, postion
        /// 2 and set 3 give sprite SitNum[3] and position GetPostionS(3). seatParent stays hidden
        /// until a move or an update reveals it.
        /// </summary>
        public void SetPosition(int postion = -1, int set = -1)
        {
            this.seatParent.SetActive(false);
            this.mCurPosition = postion;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.selfSit = set;
            this.transform.position = postion == -1 ? this.mPlayerPosition.position : UIGame14Root.GetInstance().GetPostionS(set).position;
            Debug.Log(postion + "    " + set);
        }

        /// <summary>
        /// Registers the same handlers as OnEnable.
        /// </summary>
        private void AddListeners()
        {
            this.sit.onClick.AddListener(new UnityAction(this.OnClickSit));
            if (this.mHeadButton != null)
            {
                this.mHeadButton.onClick.AddListener(new UnityAction(this.OnClickHead));
            }
        }

        /// <summary>
        /// Registers the click handlers on every enable and OnDisable removes them; removal works
        /// because a new UnityAction over the same instance and method compares equal.
        /// </summary>
        private void OnEnable()
        {
            this.sit.onClick.AddListener(new UnityAction(this.OnClickSit));
            if (this.mHeadButton != null)
            {
                this.mHeadButton.onClick.AddListener(new UnityAction(this.OnClickHead));
            }
        }

        private void OnDisable()
        {
            this.sit.onClick.RemoveListener(new UnityAction(this.OnClickSit));
            if (this.mHeadButton != null)
            {
                this.mHeadButton.onClick.RemoveListener(new UnityAction(this.OnClickHead));
            }
        }

        /// <summary>
        /// Advances the turn countdown once per frame.
        /// </summary>
        private void Update()
        {
            this.UpdateTimeDown();
        }

        /// <summary>
        /// Only records the seat index and number sprites; the widget does not move.
        /// </summary>
        public void SetPositionS(int postion = -1)
        {
            this.mCurPosition = postion;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
        }

        /// <summary>
        /// Snaps to the resting place on the "S" layout, first killing any running "MoveS" sequence
        /// of this seat. The kill finds the sequence only if mCurPosition has not changed since
        /// MoveThisPlayerSeat tagged it. The local seat slides to headTargetS with zero duration;
        /// other seats show seatParent only while in a hand.
        /// </summary>
        public void UpdateMyPosition()
        {
            DOTween.Kill("MoveS" + this.mCurPosition, false);
            if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                this.MoveToTargetPostionS(0f);
            }
            else
            {
                this.seatParent.SetActive(this.isGaming);
            }
            this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
            this.transform.position = UIGame14Root.GetInstance().GetPostionS(this.mySelfSit).position;
            this.selfSit = this.mySelfSit;
        }

        /// <summary>
        /// Shows the cards just played, sets the remaining count and refreshes the badge. With null
        /// cards only myCardNum changes and the badge is left as it was. The method expects at most
        /// five cards and only activates images, so the earlier cards must be hidden first;
        /// ShowTurnTimer does this.
        /// </summary>
        public void RefreshMyHandPoker(int[] pockers, int iLeftCount)
        {
            this.myCardNum = iLeftCount;
            if (pockers == null)
            {
                return;
            }
            // Layout seat 1 lays the cards out right to left: for three cards, children 4, 3 and 2
            // turn on, and card 0 goes to child 4, card 1 to child 3, card 2 to child 2.
            if (this.selfSit == 1)
            {
                for (int i = 4; i >= 5 - pockers.Length; i--)
                {
                    this.fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < pockers.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + pockers[i]);
                    this.fiveCard.transform.GetChild(4 - i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(pockers[i]);
                }
                TweenCallback tweenCallback = delegate()
                {
                    UIGame14Root.GetInstance().PlayOutCardSound();
                };
                // Pushes the row to z -300 and tweens it back to 0 over 0.1 s; the out-card sound
                // plays when the tween ends.
                this.fiveCard.transform.localPosition = new Vector3(this.fiveCard.transform.localPosition.x, this.fiveCard.transform.localPosition.y, -300f);
                ShortcutExtensions.DOLocalMoveZ(this.fiveCard.transform, 0f, 0.1f, false).OnComplete(tweenCallback);
            }
            else
            {
                for (int i = 0; i < pockers.Length; i++)
                {
                    this.fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < pockers.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + pockers[i]);
                    this.fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(pockers[i]);
                }
                TweenCallback tweenCallback2 = delegate()
                {
                    UIGame14Root.GetInstance().PlayOutCardSound();
                };
                this.fiveCard.transform.localPosition = new Vector3(this.fiveCard.transform.localPosition.x, this.fiveCard.transform.localPosition.y, -300f);
                ShortcutExtensions.DOLocalMoveZ(this.fiveCard.transform, 0f, 0.1f, false).OnComplete(tweenCallback2);
            }
            this.SetCardNum(this.myCardNum);
        }

        /// <summary>
        /// Default-layout counterpart of UpdateMyPosition. It also stops running coroutines such as
        /// the coin bubble, kills the "Move" sequence, and on the local seat goes through
        /// MoveToTargetPosition, which ends in UpdateGameWaitBtm.
        /// </summary>
        public void OnMyUpdatePosition()
        {
            this.StopAllCoroutines();
            DOTween.Kill("Move" + this.mCurPosition, false);
            if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                this.MoveToTargetPosition(0f);
            }
            else
            {
                this.seatParent.SetActive(this.isGaming);
            }
            this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
            this.transform.position = UIGame14Root.GetInstance().GetPostion(this.mySelfSit).position;
            this.selfSit = this.mySelfSit;
        }

        public void ResetMyPosition()
        {
            this.OnMyUpdatePosition();
        }

        public string GetPlayerName()
        {
            return this.mName;
        }

        private void Start()
        {
        }

        /// <summary>
        /// Same as SetPosition but places the widget on the default layout through GetPostion(set).
        /// </summary>
        public void SetSitPosition(int postion = -1, int set = -1)
        {
            this.seatParent.SetActive(false);
            this.mCurPosition = postion;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.selfSit = set;
            this.transform.position = postion == -1 ? this.mPlayerPosition.position : UIGame14Root.GetInstance().GetPostion(set).position;
            Debug.Log(postion + "    " + set);
        }

        public string GetSitPlayerName()
        {
            return this.mName;
        }

        /// <summary>
        /// One countdown step: for example, originalTime 15 and countD 7.5 give a half-full ring.
        /// At zero the timer stops and countD is clamped to 0.
        /// </summary>
        private void UpdateTimeDown()
        {
            if (this.gameStar)
            {
                this.countD -= Time.deltaTime;
                this.time.GetComponent<Image>().fillAmount = this.countD / this.originalTime;
                if (this.countD <= 0f)
                {
                    this.gameStar = false;
                    this.countD = 0f;
                }
            }
        }

        /// <summary>
        /// Final local position for the local seat in the "S" layout, applied after the slide to
        /// headTargetS finishes.
        /// </summary>
        private void InitReceivePosition()
        {
            this.transform.localPosition = this.headReciveS;
        }

        /// <summary>
        /// Same per-frame countdown step as UpdateTimeDown.
        /// </summary>
        private void UpdateTimer()
        {
            if (this.gameStar)
            {
                this.countD -= Time.deltaTime;
                this.time.GetComponent<Image>().fillAmount = this.countD / this.originalTime;
                if (this.countD <= 0f)
                {
                    this.gameStar = false;
                    this.countD = 0f;
                }
            }
        }

        public void SetSitTableNumState(bool isActive)
        {
            this.sitTableNum.transform.parent.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Same display logic as RefreshMyHandPoker, including the right-to-left layout for seat 1.
        /// </summary>
        public void RefreshOthersHandPoker(int[] pockers, int iLeftCount)
        {
            this.myCardNum = iLeftCount;
            if (pockers == null)
            {
                return;
            }
            if (this.selfSit == 1)
            {
                for (int i = 4; i >= 5 - pockers.Length; i--)
                {
                    this.fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < pockers.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + pockers[i]);
                    this.fiveCard.transform.GetChild(4 - i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(pockers[i]);
                }
                TweenCallback tweenCallback = delegate()
                {
                    UIGame14Root.GetInstance().PlayOutCardSound();
                };
                this.fiveCard.transform.localPosition = new Vector3(this.fiveCard.transform.localPosition.x, this.fiveCard.transform.localPosition.y, -300f);
                ShortcutExtensions.DOLocalMoveZ(this.fiveCard.transform, 0f, 0.1f, false).OnComplete(tweenCallback);
            }
            else
            {
                for (int i = 0; i < pockers.Length; i++)
                {
                    this.fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < pockers.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + pockers[i]);
                    this.fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(pockers[i]);
                }
                TweenCallback tweenCallback2 = delegate()
                {
                    UIGame14Root.GetInstance().PlayOutCardSound();
                };
                this.fiveCard.transform.localPosition = new Vector3(this.fiveCard.transform.localPosition.x, this.fiveCard.transform.localPosition.y, -300f);
                ShortcutExtensions.DOLocalMoveZ(this.fiveCard.transform, 0f, 0.1f, false).OnComplete(tweenCallback2);
            }
            this.SetCardNum(this.myCardNum);
        }

        /// <summary>
        /// Deals one face-down card: it shows the next child and flies it over 0.5 s to Endpoint
        /// for the local player or EndpointS for others. When the thirteenth card lands, the badge
        /// shows 13. cardNormal needs more children than there were calls since InitCard.
        /// </summary>
        public void ShowCardMove(bool isMy)
        {
            this.cardNormal.GetChild(this.dealCardNum).gameObject.SetActive(true);
            ShortcutExtensions.DOLocalMove(this.cardNormal.GetChild(this.dealCardNum), isMy ? this.Endpoint : this.EndpointS, 0.5f, false);
            this.dealCardNum++;
            if (this.dealCardNum == 13)
            {
                this.SetCardNum(this.dealCardNum);
            }
        }

        /// <summary>
        /// Fills the seat from a joining member. member.icon must be a numeric string, because
        /// int.Parse throws otherwise. The seat is marked occupied, the sit button and empty-seat
        /// label are hidden, played cards are cleared through ShowMyData, and
        /// SetGameOverState(isWaiting) sets the waiting overlay and isGaming = !isWaiting.
        /// </summary>
        public void SetInitPlayer(RoomMember member, bool isWaiting, SC_CMD_ROOM_SITDOWN_body sitdownBody = null)
        {
            this.playerName.text = member.name;
            Debug.LogError("Player:" + base.gameObject.name);
            this.head.gameObject.SetActive(true);
            this.mHead = member.icon;
            this.head.sprite = GameHelper.GetHeadImageID(int.Parse(member.icon));
            this.sit.gameObject.SetActive(false);
            this.seatParent.SetActive(true);
            this.isHavePop = true;
            this.mID = member.id;
            this.mName = member.name;
            this.mRoomMember.name = member.name;
            this.mRoomMember.icon = member.icon;
            this.mRoomMember.jetton = member.jetton;
            this.mCurMoney = member.jetton;
            this.coin.text = GameHelper.GetMoneyStr(member.jetton);
            this.ShowMyData(true);
            this.sitTableNum.transform.parent.gameObject.SetActive(false);
            this.SetGameOverState(isWaiting);
        }

        /// <summary>
        /// Prepares a deal: it resets the deal index and returns every face-down card, hidden, to
        /// the local origin so ShowCardMove can fly them out again.
        /// </summary>
        public void InitCard()
        {
            this.doubleCard.SetActive(true);
            this.dealCardNum = 0;
            for (int i = 0; i < this.cardNormal.childCount; i++)
            {
                this.cardNormal.GetChild(i).gameObject.SetActive(false);
                this.cardNormal.GetChild(i).localPosition = new Vector3(0f, 0f, 0f);
            }
        }

        public void ShowWinEffect(bool isShow)
        {
            this.winEffect.SetActive(isShow);
        }

        /// <summary>
        /// With cards, it sets sprites and visibility only on the first pokers.Length children and
        /// leaves the rest as they were. With null, it toggles all five, which is how the whole row
        /// is hidden.
        /// </summary>
        public void ShowPlayOutPokerPokers(bool bShow, int[] pokers)
        {
            if (pokers != null)
            {
                for (int num = 0; num < pokers.Length; num++)
                {
                    this.fiveCard.transform.GetChild(num).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(pokers[num]);
                    this.fiveCard.transform.GetChild(num).gameObject.SetActive(bShow);
                }
            }
            else
            {
                for (int num2 = 0; num2 < 5; num2++)
                {
                    this.fiveCard.transform.GetChild(num2).gameObject.SetActive(bShow);
                }
            }
        }

        public void ShowPlayOutPokers(bool bShow, int[] pokers)
        {
            this.ShowPlayOutPokerPokers(bShow, pokers);
        }

        /// <summary>
        /// Slides the local seat to headTarget in the default layout; on completion
        /// UpdateGameWaitBtm snaps it to headRecive and pushes the game state to the root.
        /// </summary>
        private void MoveToTargetPosition(float time)
        {
            ShortcutExtensions.DOLocalMove(this.transform, this.headTarget, time, false).OnComplete(delegate
            {
                this.UpdateGameWaitBtm();
            });
        }

        private void MoveToMyTargetPosition(float time)
        {
            ShortcutExtensions.DOLocalMove(this.transform, this.headTarget, time, false).OnComplete(delegate
            {
                this.UpdateGameWaitBtm();
            });
        }

        /// <summary>
        /// Same steps as UpdateMyPosition.
        /// </summary>
        public void OnThisMoveSeat()
        {
            DOTween.Kill("MoveS" + this.mCurPosition, false);
            if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                this.MoveToTargetPostionS(0f);
            }
            else
            {
                this.seatParent.SetActive(this.isGaming);
            }
            this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
            this.transform.position = UIGame14Root.GetInstance().GetPostionS(this.mySelfSit).position;
            this.selfSit = this.mySelfSit;
        }

        public void ChatCB(bool isEmo, string key, Sprite[] npcSprites)
        {
            this.mTalk.ShowChatFloder(isEmo, key, npcSprites);
        }

        private void MyDataAct()
        {
        }

        /// <summary>
        /// Runs one countdown step outside Update.
        /// </summary>
        private void SetMyTime()
        {
            this.UpdateTimeDown();
        }

        /// <summary>
        /// Animates this seat clockwise over the "S" layout seat transforms from selfSit to the
        /// seat that sits at mPlayerPosition. It returns at once when selfSit is negative. When
        /// done it resets selfSit to the home seat.
        /// </summary>
        public void MoveThisPlayerSeat()
        {
            if (this.selfSit < 0)
            {
                return;
            }
            this.myDataOBj.SetActive(this.isHavePop);
            this.sitTableNum.transform.parent.gameObject.SetActive(false);
            List<Transform> list = new List<Transform>();
            bool flag = false;
            // Builds the path by walking selfSit to 3, then wrapping to 0, and stopping after the
            // first transform whose world position equals mPlayerPosition (Unity's Vector3 ==
            // compares approximately). For example, selfSit 2 with the target at seat 0 gives [2,
            // 3, 0]; with no match, all four seats are listed.
            for (int i = this.selfSit; i < 4; i++)
            {
                if (flag)
                {
                    break;
                }
                list.Add(UIGame14Root.GetInstance().GetPostionS(i));
                if (list[list.Count - 1].position == this.mPlayerPosition.position)
                {
                    flag = true;
                }
            }
            for (int i = 0; i < this.selfSit; i++)
            {
                if (flag)
                {
                    break;
                }
                list.Add(UIGame14Root.GetInstance().GetPostionS(i));
                if (list[list.Count - 1].position == this.mPlayerPosition.position)
                {
                    flag = true;
                }
            }
            if (list.Count > 1)
            {
                // Each hop gets an equal share: for a path of three, each hop takes 1/3 s.
                float time = this.PLAYER_MOVE_TIME / list.Count;
                Sequence sequence = DOTween.Sequence();
                // The id lets UpdateMyPosition and OnThisMoveSeat cancel this rotation.
                sequence.SetId("MoveS" + this.mCurPosition);
                this.CardNum.SetActive(false);
                this.winEffect.SetActive(false);
                // Append returns the sequence, so OnComplete is set on the whole sequence and each
                // pass replaces it. The callback kept is the last one, whose isLast is true, and
                // it runs once after the final hop.
                if (list.Count > 2)
                {
                    for (int j = 1; j < list.Count; j++)
                    {
                        bool isLast = j == list.Count - 1;
                        sequence.Append(ShortcutExtensions.DOMove(base.transform, list[j].position, time, false).SetEase(Ease.Linear)).OnComplete(delegate
                        {
                            this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
                            if (isLast)
                            {
                                this.seatParent.SetActive(true);
                                if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    this.MoveToTargetPostionS(time);
                                }
                                else
                                {
                                    this.CardNum.SetActive(this.isGaming);
                                }
                            }
                        });
                    }
                }
                else
                {
                    // Two-entry path, one hop: the local seat's slide afterwards is 0.1 s shorter
                    // than the hop, so with PLAYER_MOVE_TIME 1 the hop takes 0.5 s and the slide
                    // 0.4 s.
                    sequence.Append(ShortcutExtensions.DOMove(base.transform, list[1].position, time, false).SetEase(Ease.Linear)).OnComplete(delegate
                    {
                        this.seatParent.SetActive(true);
                        this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
                        if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            this.MoveToTargetPostionS(time - 0.1f);
                        }
                        else
                        {
                            this.CardNum.SetActive(this.isGaming);
                        }
                    });
                }
            }
            else
            {
                // The seat is already at the target: the widget is shown in place and the local
                // seat slides over 0.9 s.
                this.seatParent.SetActive(true);
                this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
                if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    this.MoveToTargetPostionS(0.9f);
                }
                else
                {
                    this.CardNum.SetActive(this.isGaming);
                }
            }
            list.Clear();
            list = null;
            this.selfSit = this.mySelfSit;
        }

        public void MovePlayerSeat()
        {
            this.MoveThisPlayerSeat();
        }

        /// <summary>
        /// Clears the seat to empty: it hides the head, bubble, pass, overlay, timer, played cards,
        /// badge, data panel and win effect, returns the deal cards, and resets id, name and card
        /// count. The sit button and seatParent are left as they are.
        /// </summary>
        public void OnPlayerReturned()
        {
            this.head.gameObject.SetActive(false);
            this.ImgCoin.SetActive(false);
            this.pass.SetActive(false);
            this.ShowGameOverLoadingPoker(false);
            this.time.gameObject.SetActive(false);
            this.ImgCoin.transform.localPosition = new Vector3(0f, 0f, 0f);
            for (int num = 0; num < 5; num++)
            {
                this.fiveCard.transform.GetChild(num).gameObject.SetActive(false);
            }
            this.isHavePop = false;
            this.CardNum.SetActive(false);
            this.myDataOBj.SetActive(false);
            this.winEffect.SetActive(false);
            this.dealCardNum = 0;
            for (int num2 = 0; num2 < this.cardNormal.childCount; num2++)
            {
                this.cardNormal.GetChild(num2).gameObject.SetActive(false);
                this.cardNormal.GetChild(num2).localPosition = new Vector3(0f, 0f, 0f);
            }
            this.mID = string.Empty;
            this.mName = string.Empty;
            this.myCardNum = 13;
        }

        /// <summary>
        /// Same deal step as ShowCardMove.
        /// </summary>
        public void ShowNormalPoker(bool isShow)
        {
            this.cardNormal.GetChild(this.dealCardNum).gameObject.SetActive(true);
            ShortcutExtensions.DOLocalMove(this.cardNormal.GetChild(this.dealCardNum), isShow ? this.Endpoint : this.EndpointS, 0.5f, false);
            this.dealCardNum++;
            if (this.dealCardNum == 13)
            {
                this.SetCardNum(this.dealCardNum);
            }
        }

        /// <summary>
        /// Toggles the waiting image and the head's "ImgMask" child; the head must have that child,
        /// or Find returns null and the access throws.
        /// </summary>
        public void ShowGameOverLoadingPoker(bool isShow)
        {
            this.waitImg.SetActive(isShow);
            this.head.transform.Find("ImgMask").gameObject.SetActive(isShow);
        }

        public void SetSitTableNumState_Other(bool isActive)
        {
            this.sitTableNum.transform.parent.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// Restores the seat from the server's chair status; playCardList must be non-null because
        /// its length is read first.
        /// </summary>
        public void UpdateStateFromSvr(Big2Proto.ChairStatus cs)
        {
            int num = cs.playCardList.Length;
            if (cs.isPlaying)
            {
                // Only seats in a hand are redrawn: a nonzero action with cards shows them, a
                // nonzero action with no cards shows pass, and action 0 just logs. The badge then
                // takes cardCount.
                if (cs.playerAction != 0)
                {
                    if (num > 0)
                    {
                        this.ShowPlayOutPokerPokers(true, cs.playCardList);
                    }
                    else
                    {
                        this.ShowPlayOutPokerPokers(false, null);
                        this.SetPass(true);
                    }
                }
                else
                {
                    Debug.Log("等待出牌");
                }
                this.SetCardNum(cs.cardCount);
            }
            // isGaming follows the chair even when it is not playing, in which case nothing else
            // changes.
            this.isGaming = cs.isPlaying;
        }

        /// <summary>
        /// Shows or hides the sit button, then clears the seat through OnPlayerReturned.
        /// </summary>
        public void SetPlayerState(bool isWatch)
        {
            this.sit.gameObject.SetActive(isWatch);
            this.OnPlayerReturned();
        }

        public void SetPlayerStateS(bool isWatch)
        {
            this.sit.gameObject.SetActive(isWatch);
            this.OnPlayerReturned();
        }

        public void SetArrowActive(bool isShow)
        {
            this.arrow.SetActive(isShow);
        }

        /// <summary>
        /// Plays the button sound and opens the profile page with the stored member; either null
        /// check skips the call if the page or its component is absent.
        /// </summary>
        private void OnClickHead()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
            GameObject pag = UIManager.ShowUI("Game14ProfilePage", false);
            if (pag != null)
            {
                Game14ProfilePage yw = pag.GetComponent<Game14ProfilePage>();
                if (yw != null)
                {
                    yw.OpenWindow(this.mRoomMember, 0);
                }
            }
        }

        public void SetArrowActiveS(bool isActive)
        {
            this.arrow.SetActive(isActive);
        }

        /// <summary>
        /// Always hides the played-card row, then sets the data panel to the argument; HideMyData
        /// has the same body, so the argument alone decides visibility.
        /// </summary>
        public void ShowMyData(bool otherIsShow)
        {
            this.ShowPlayOutPokerPokers(false, null);
            this.myDataOBj.SetActive(otherIsShow);
        }

        public void HideMyData(bool otherIsShow)
        {
            this.ShowPlayOutPokerPokers(false, null);
            this.myDataOBj.SetActive(otherIsShow);
        }

        /// <summary>
        /// Same placement as InitReceivePosition.
        /// </summary>
        private void ResetReceivePosition()
        {
            this.transform.localPosition = this.headReciveS;
        }

        /// <summary>
        /// Starts a sit-down: it reads the lobby's room-entry response, parses the room's private
        /// JSON for the small stake, and takes room id and coin from the lobby and login managers.
        /// roomid must be numeric for int.Parse.
        /// </summary>
        private void OnClickSit()
        {
            SC_CMD_ROOM_ENTER_body enterRoom = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            FixRoomInfo roomInfo = enterRoom.roomInfo;
            FixRoomBig2Info fixRoomBig2Info;
            fixRoomBig2Info = JsonUtility.FromJson<FixRoomBig2Info>(roomInfo.fixRoomPrivate);
            this.mRoomId = int.Parse(enterRoom.roomid);
            this.mCurMoney = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
            Debug.Log("当前我的钱为++++++++++++++" + this.mCurMoney);
            GameObject buyIn = UIManager.ShowUI("UIGame14BuyIn", false);
            if (buyIn != null)
            {
                UIGame14BuyIn pageMain = buyIn.GetComponent<UIGame14BuyIn>();
                if (pageMain != null)
                {
                    // The buy-in page receives the account coin, the small stake, the room id and
                    // this seat index.
                    pageMain.InitBet(this.mCurMoney, fixRoomBig2Info.smallStake, this.mRoomId.ToString(), this.mCurPosition, false);
                }
                // The open-input request carries this seat's number; it is sent only when the
                // buy-in page was created.
                CS_OPEN_INPUT_MONEY open_INPUT_MONEY = new CS_OPEN_INPUT_MONEY
                {
                    cmd = 87,
                    gameid = "14"
                };
                open_INPUT_MONEY.sitNum = this.mCurPosition;
                string data = JsonUtility.ToJson(open_INPUT_MONEY);
                NetManager.Send(data, false);
            }
        }

        private void OpenBuyInPage()
        {
            this.OnClickSit();
        }

        /// <summary>
        /// Shows the round-result bubble 0.1 s after start. The bubble is sized to the formatted
        /// amount, rises to local y 40 over one second, and then asks the root to animate the coin
        /// label using currentCoin and bet.
        /// </summary>
        private IEnumerator InTalkCoinEffect(bool isIn, long cointTo, long currentCoin, long bet = 0L)
        {
            yield return new WaitForSeconds(0.1f);
            this.ImgCoin.SetActive(isIn);
            this.myBet.transform.localPosition = new Vector3(0f, 0f, 0f);
            this.myBet.text = GameHelper.GetMoneyStr(cointTo);
            // Layout from the text width w: the bubble is w + 60 wide and 25 high, the coin icon
            // sits at x -(w/2 - 4), the arrow at -(w/2 + 20), and the text at +20. For w 80: width
            // 140, icon -36, arrow -60.
            float num = this.myBet.preferredWidth;
            this.myBet.transform.localPosition = new Vector3(this.myBet.transform.localPosition.x + 20f, this.myBet.transform.localPosition.y, 0f);
            this.ImgCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(num + 60f, 25f);
            this.ImgCoin.transform.Find("Image").localPosition = new Vector3(-(num / 2f - 4f), 0f, 0f);
            this.ImgCoin.transform.Find("ImgArrow").localPosition = new Vector3(-(num / 2f + 20f), 0f, 0f);
            TweenCallback t = delegate()
            {
                UIGame14Root.GetInstance().ShowChangeNumberEffect(currentCoin, this.coin, false, true, null, bet, false, 0.5f);
            };
            ShortcutExtensions.DOLocalMoveY(this.ImgCoin.transform, 40f, 1f, false).OnComplete(t);
            yield break;
        }

        /// <summary>
        /// Returns the same enumerator, which must still be started with StartCoroutine.
        /// </summary>
        private IEnumerator CoinEffect(bool isIn, long cointTo, long currentCoin, long bet = 0L)
        {
            return this.InTalkCoinEffect(isIn, cointTo, currentCoin, bet);
        }

        /// <summary>
        /// Re-parses the room's private JSON on every call to get the current game status. It then
        /// pins this widget's anchoredPosition to headRecive and passes account info and status to
        /// the root.
        /// </summary>
        private void UpdateGameWaitBtm()
        {
            AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
            SC_CMD_ROOM_ENTER_body enterRoom = LMMonoSingleton<LobbyManager>.GetInstance().mEnterRes;
            FixRoomInfo roomInfo = enterRoom.roomInfo;
            FixRoomBig2Info fixRoomBig2Info;
            fixRoomBig2Info = JsonUtility.FromJson<FixRoomBig2Info>(roomInfo.fixRoomPrivate);
            SC_SUBS_GAME_STATUS gameStatus = fixRoomBig2Info.gameStatus;
            base.transform.GetComponent<RectTransform>().anchoredPosition = this.headRecive;
            UIGame14Root.GetInstance().SetClientGameState(accountBaseInfo, gameStatus);
        }

        private void RefreshGameWaitState()
        {
            this.UpdateGameWaitBtm();
        }

        /// <summary>
        /// Shows a settlement snapshot: name, head by numeric id, formatted amount, bubble at local
        /// y 35, coin text, and an up arrow for zero or more or a down arrow below zero. It shows
        /// the seat, head and data panel, hides the table-number image itself and shows the
        /// name-number image.
        /// </summary>
        public void SetMyCoinAndHead(long myBet, long coin, string account, int headId = 0)
        {
            this.playerName.text = account;
            this.head.sprite = GameHelper.GetHeadImageID(headId);
            this.myBet.text = GameHelper.GetMoneyStr(myBet);
            this.ImgCoin.transform.localPosition = new Vector3(0f, 35f, 0f);
            this.ImgCoin.SetActive(true);
            this.coin.text = GameHelper.GetMoneyStr(coin);
            if (myBet >= 0L)
            {
                this.Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
            }
            else
            {
                this.Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            this.seatParent.SetActive(true);
            this.head.gameObject.SetActive(true);
            this.myDataOBj.SetActive(true);
            this.sitTableNum.gameObject.SetActive(false);
            this.sitNameNum.gameObject.SetActive(true);
        }

        public void SetOtherCoinAndHead(long myBet, long coin, string account, int headId = 0)
        {
            this.SetMyCoinAndHead(myBet, coin, account, headId);
        }

        /// <summary>
        /// Empties the local seat: it clears the occupied flag, hides the head and seat, shows the
        /// empty-seat label, and shows the sit button only in watch mode. mID and mName are kept.
        /// </summary>
        public void OnMyPlayerReturned()
        {
            this.isHavePop = false;
            this.head.gameObject.SetActive(false);
            this.seatParent.SetActive(false);
            if (this.mMode == PlayerMode.enPlayerMode_Watch)
            {
                this.sit.gameObject.SetActive(true);
            }
            this.winEffect.SetActive(false);
            this.sitTableNum.transform.parent.gameObject.SetActive(true);
            this.mHead = "0";
        }

        public void OnOtherPlayerReturned()
        {
            this.OnMyPlayerReturned();
        }

        public void ShowChat(bool isEmo, string key, Sprite[] npcSprites)
        {
            this.mTalk.ShowChatFloder(isEmo, key, npcSprites);
        }

        public string GetPlayerID()
        {
            return this.mID;
        }

        public string GetMemberId()
        {
            return this.mID;
        }

        /// <summary>
        /// Sets the seat number on the "Image" child of both number images with the same +1 offset,
        /// and shows sitTableNum itself rather than its parent.
        /// </summary>
        public void SetSitNumber(int index)
        {
            this.sitTableNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[index + 1];
            this.sitNameNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[index + 1];
            this.sitTableNum.gameObject.SetActive(true);
        }

        public void SetSitNumberS(int index)
        {
            this.SetSitNumber(index);
        }

        /// <summary>
        /// Same slide as MoveToTargetPostionS.
        /// </summary>
        private void MoveToOtherTargetPosition(float time)
        {
            ShortcutExtensions.DOLocalMove(this.transform, this.headTargetS, time, false).OnComplete(delegate
            {
                this.InitReceivePosition();
            });
        }

        /// <summary>
        /// Same logic as UpdateStateFromSvr.
        /// </summary>
        public void UpdatePlayerFromSrv(Big2Proto.ChairStatus cs)
        {
            int num = cs.playCardList.Length;
            if (cs.isPlaying)
            {
                if (cs.playerAction != 0)
                {
                    if (num > 0)
                    {
                        this.ShowPlayOutPokerPokers(true, cs.playCardList);
                    }
                    else
                    {
                        this.ShowPlayOutPokerPokers(false, null);
                        this.SetPass(true);
                    }
                }
                else
                {
                    Debug.Log("等待出牌");
                }
                this.SetCardNum(cs.cardCount);
            }
            this.isGaming = cs.isPlaying;
        }

        /// <summary>
        /// Toggles only the waiting overlay; unlike SetGameOverState, isGaming is left unchanged.
        /// </summary>
        public void SetGameOverHead(bool isLoading)
        {
            this.waitImg.SetActive(isLoading);
            this.head.transform.Find("ImgMask").gameObject.SetActive(isLoading);
        }

        /// <summary>
        /// Shows this seat's round result. A negative amount gets the down arrow; zero or more gets
        /// the up arrow and the win effect. The coin effect then receives betMoney as the shown
        /// amount, playerMoeny as currentCoin and mCurMoney as bet.
        /// </summary>
        public void SetPlayerMoney(int betMoney, int playerMoeny)
        {
            // Plain integer text for now; the coroutine replaces it 0.1 s later with the
            // GetMoneyStr form.
            this.myBet.text = betMoney.ToString();
            this.mRoomMember.jetton = playerMoeny;
            if (betMoney < 0)
            {
                this.Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            else
            {
                this.Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
                this.ShowWinEffect(true);
            }
            base.StartCoroutine(this.InTalkCoinEffect(true, betMoney, playerMoeny, this.mCurMoney));
        }

        /// <summary>
        /// Starts or stops this seat's turn and clears the last pass marker and played cards. Both
        /// times are in milliseconds, with alarmTime as the time left and nowTime as the full span,
        /// so the ring can start partly drained: nowTime 15000 and alarmTime 10000 start it at
        /// about 0.67.
        /// </summary>
        public void ShowTurnTimer(bool isActive, int nowTime = 0, int alarmTime = 0)
        {
            this.arrow.SetActive(isActive);
            this.countD = alarmTime / 1000f;
            this.originalTime = nowTime / 1000f;
            Debug.Log("当前的时间显示   位置为" + this.mCurPosition);
            this.time.gameObject.SetActive(isActive);
            this.gameStar = isActive;
            this.SetPass(false);
            this.ShowPlayOutPokerPokers(false, null);
        }

        /// <summary>
        /// Slides the local seat to headTargetS in the "S" layout, then sets it to headReciveS.
        /// </summary>
        private void MoveToTargetPostionS(float time)
        {
            ShortcutExtensions.DOLocalMove(this.transform, this.headTargetS, time, false).OnComplete(delegate
            {
                this.InitReceivePosition();
            });
        }

        /// <summary>
        /// Stores the mode; the sit button shows only when watching and the seat is empty,
        /// otherwise it is hidden.
        /// </summary>
        public void SetMyState(PlayerMode mode)
        {
            this.mMode = mode;
            if (this.mMode == PlayerMode.enPlayerMode_Watch && !this.isHavePop)
            {
                this.sit.gameObject.SetActive(true);
            }
            else
            {
                this.sit.gameObject.SetActive(false);
            }
        }

        public void SetPlayerMode(PlayerMode mode)
        {
            this.SetMyState(mode);
        }

        /// <summary>
        /// Default-layout counterpart of MoveThisPlayerSeat, using GetPostion and the "Move" id.
        /// Here the single hop hands the local slide the full hop time, and with no hop the slide
        /// lasts one second.
        /// </summary>
        public void SetIndicationPosition()
        {
            if (this.selfSit < 0)
            {
                return;
            }
            List<Transform> list = new List<Transform>();
            bool flag = false;
            this.sitTableNum.transform.parent.gameObject.SetActive(false);
            for (int i = this.selfSit; i < 4; i++)
            {
                if (flag)
                {
                    break;
                }
                list.Add(UIGame14Root.GetInstance().GetPostion(i));
                if (list[list.Count - 1].position == this.mPlayerPosition.position)
                {
                    flag = true;
                }
            }
            for (int i = 0; i < this.selfSit; i++)
            {
                if (flag)
                {
                    break;
                }
                list.Add(UIGame14Root.GetInstance().GetPostion(i));
                if (list[list.Count - 1].position == this.mPlayerPosition.position)
                {
                    flag = true;
                }
            }
            if (list.Count > 1)
            {
                float time = this.PLAYER_MOVE_TIME / list.Count;
                Sequence sequence = DOTween.Sequence();
                sequence.SetId("Move" + this.mCurPosition);
                this.CardNum.SetActive(false);
                this.winEffect.SetActive(false);
                if (list.Count > 2)
                {
                    for (int j = 1; j < list.Count; j++)
                    {
                        bool isLast = j == list.Count - 1;
                        sequence.Append(ShortcutExtensions.DOMove(base.transform, list[j].position, time, false).SetEase(Ease.Linear)).OnComplete(delegate
                        {
                            if (isLast)
                            {
                                this.seatParent.SetActive(true);
                                if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    this.MoveToTargetPosition(time);
                                }
                                else
                                {
                                    this.CardNum.SetActive(this.isGaming);
                                }
                            }
                            this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
                        });
                    }
                }
                else
                {
                    sequence.Append(ShortcutExtensions.DOMove(base.transform, list[1].position, time, false).SetEase(Ease.Linear)).OnComplete(delegate
                    {
                        this.seatParent.SetActive(true);
                        if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            this.MoveToTargetPosition(time);
                        }
                        else
                        {
                            this.CardNum.SetActive(this.isGaming);
                        }
                        this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
                    });
                }
            }
            else
            {
                this.seatParent.SetActive(true);
                if (this.mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    this.MoveToTargetPosition(1f);
                }
                else
                {
                    this.CardNum.SetActive(this.isGaming);
                }
                this.sitTableNum.transform.parent.gameObject.SetActive(!this.isHavePop);
            }
            list.Clear();
            list = null;
            this.selfSit = this.mySelfSit;
        }

        public void MoveIndicationPosition()
        {
            this.SetIndicationPosition();
        }

        /// <summary>
        /// Same timer setup as ShowTurnTimer, with walkTime as the full span and endTime as the
        /// time left, both in milliseconds.
        /// </summary>
        public void ShowBombIf(bool isActive, int walkTime = 0, int endTime = 0)
        {
            this.arrow.SetActive(isActive);
            this.countD = endTime / 1000f;
            this.originalTime = walkTime / 1000f;
            Debug.Log("当前的时间显示   位置为" + this.mCurPosition);
            this.time.gameObject.SetActive(isActive);
            this.gameStar = isActive;
            this.SetPass(false);
            this.ShowPlayOutPokerPokers(false, null);
        }

        public void ShowBombStar(bool isShow)
        {
            this.winEffect.SetActive(isShow);
        }

        /// <summary>
        /// Records the seat index and number sprites without moving the widget.
        /// </summary>
        public void SetMyPosition(int temp = -1)
        {
            this.mCurPosition = temp;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
        }

        /// <summary>
        /// Same steps as SetPosition on the "S" layout.
        /// </summary>
        public void OnlyMoveToOtherPosition(int position = -1, int set = -1)
        {
            this.seatParent.SetActive(false);
            this.mCurPosition = position;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.selfSit = set;
            this.transform.position = position == -1 ? this.mPlayerPosition.position : UIGame14Root.GetInstance().GetPostionS(set).position;
            Debug.Log(position + "    " + set);
        }

        /// <summary>
        /// Same reset as InitCard.
        /// </summary>
        public void InitCardOther()
        {
            this.doubleCard.SetActive(true);
            this.dealCardNum = 0;
            for (int i = 0; i < this.cardNormal.childCount; i++)
            {
                this.cardNormal.GetChild(i).gameObject.SetActive(false);
                this.cardNormal.GetChild(i).localPosition = new Vector3(0f, 0f, 0f);
            }
        }

        /// <summary>
        /// Same result display as SetPlayerMoney.
        /// </summary>
        public void SetOhterMoney(int betMoney, int playerMoeny)
        {
            this.myBet.text = betMoney.ToString();
            this.mRoomMember.jetton = playerMoeny;
            if (betMoney < 0)
            {
                this.Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            else
            {
                this.Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
                this.ShowWinEffect(true);
            }
            base.StartCoroutine(this.InTalkCoinEffect(true, betMoney, playerMoeny, this.mCurMoney));
        }

        /// <summary>
        /// Sets seat index, layout seat and home seat to one value, and is the only method that
        /// sets mySelfSit. Until it runs, the home seat is -1 and every move leaves selfSit at -1.
        /// </summary>
        public void SetMyPositionS(int posiiton)
        {
            this.mCurPosition = posiiton;
            this.selfSit = posiiton;
            this.mySelfSit = posiiton;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[posiiton + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[posiiton + 1];
        }

        public void SetSelfPosition(int posiiton)
        {
            this.SetMyPositionS(posiiton);
        }

        /// <summary>
        /// Same clearing as OnPlayerReturned.
        /// </summary>
        public void OnPlayerInit()
        {
            this.head.gameObject.SetActive(false);
            this.ImgCoin.SetActive(false);
            this.pass.SetActive(false);
            this.ShowGameOverLoadingPoker(false);
            this.time.gameObject.SetActive(false);
            this.ImgCoin.transform.localPosition = new Vector3(0f, 0f, 0f);
            for (int num = 0; num < 5; num++)
            {
                this.fiveCard.transform.GetChild(num).gameObject.SetActive(false);
            }
            this.isHavePop = false;
            this.CardNum.SetActive(false);
            this.myDataOBj.SetActive(false);
            this.winEffect.SetActive(false);
            this.dealCardNum = 0;
            for (int num2 = 0; num2 < this.cardNormal.childCount; num2++)
            {
                this.cardNormal.GetChild(num2).gameObject.SetActive(false);
                this.cardNormal.GetChild(num2).localPosition = new Vector3(0f, 0f, 0f);
            }
            this.mID = string.Empty;
            this.mName = string.Empty;
            this.myCardNum = 13;
        }

        /// <summary>
        /// Plays the out-card sound, as the played-card tweens do when they end.
        /// </summary>
        private static void OnPlayOutPokerMoved()
        {
            UIGame14Root.GetInstance().PlayOutCardSound();
        }

        /// <summary>
        /// Mirrors AddListeners.
        /// </summary>
        private void RemoveListeners()
        {
            this.sit.onClick.RemoveListener(new UnityAction(this.OnClickSit));
            if (this.mHeadButton != null)
            {
                this.mHeadButton.onClick.RemoveListener(new UnityAction(this.OnClickHead));
            }
        }

        public void SetCardNum(int cardNum)
        {
            this.PlayCardsNum(cardNum);
        }

        /// <summary>
        /// Updates the remaining-card badge and turns it on. For counts of 10 or more, the units
        /// digit goes on doubleCard and numImg[1] on its "Card" child: 13 shows numImg[1] then
        /// numImg[3].
        /// </summary>
        public void PlayCardsNum(int cardNum)
        {
            this.myCardNum = cardNum;
            this.CardNum.SetActive(true);
            if (cardNum >= 10)
            {
                this.singleCard.SetActive(false);
                this.doubleCard.SetActive(true);
                this.doubleCard.GetComponent<Image>().sprite = this.numImg[cardNum % 10];
                this.doubleCard.transform.Find("Card").GetComponent<Image>().sprite = this.numImg[1];
            }
            else
            {
                // Below 10, only the single image shows: 7 uses numImg[7], 0 uses numImg[0], and 1
                // uses numImg[10] instead of numImg[1].
                this.singleCard.SetActive(true);
                this.doubleCard.SetActive(false);
                if (cardNum % 10 == 1)
                {
                    this.singleCard.GetComponent<Image>().sprite = this.numImg[10];
                }
                else
                {
                    this.singleCard.GetComponent<Image>().sprite = this.numImg[cardNum % 10];
                }
            }
        }

        public void SetPass(bool active)
        {
            this.pass.SetActive(active);
        }

        public void ShowPass(bool active)
        {
            this.pass.SetActive(active);
        }

        /// <summary>
        /// Same steps as SetInitPlayer.
        /// </summary>
        public void SetFirstPlayerEnter(RoomMember member, bool isWaiting, SC_CMD_ROOM_SITDOWN_body sitdownBody = null)
        {
            this.playerName.text = member.name;
            Debug.LogError("Player:" + base.gameObject.name);
            this.head.gameObject.SetActive(true);
            this.mHead = member.icon;
            this.head.sprite = GameHelper.GetHeadImageID(int.Parse(member.icon));
            this.sit.gameObject.SetActive(false);
            this.seatParent.SetActive(true);
            this.isHavePop = true;
            this.mID = member.id;
            this.mName = member.name;
            this.mRoomMember.name = member.name;
            this.mRoomMember.icon = member.icon;
            this.mRoomMember.jetton = member.jetton;
            this.mCurMoney = member.jetton;
            this.coin.text = GameHelper.GetMoneyStr(member.jetton);
            this.ShowMyData(true);
            this.sitTableNum.transform.parent.gameObject.SetActive(false);
            this.SetGameOverState(isWaiting);
        }

        public string GetPlayerHead()
        {
            return this.mHead;
        }

        public string GetHeadId()
        {
            return this.mHead;
        }

        /// <summary>
        /// Clears the round visuals but keeps the occupant. It stops the coin coroutine, leaves the
        /// hand, and hides pass, overlay, bubble, badge, played cards and win effect. Unlike
        /// OnPlayerReturned, it keeps head, name, id and card count.
        /// </summary>
        public void OnDisconnect()
        {
            this.StopAllCoroutines();
            this.isGaming = false;
            this.pass.SetActive(false);
            this.ShowGameOverLoadingPoker(false);
            this.ImgCoin.SetActive(false);
            this.CardNum.SetActive(false);
            this.ImgCoin.transform.localPosition = new Vector3(0f, 0f, 0f);
            for (int num = 0; num < 5; num++)
            {
                this.fiveCard.transform.GetChild(num).gameObject.SetActive(false);
            }
            this.ShowWinEffect(false);
            this.dealCardNum = 0;
        }

        public void ResetGameState()
        {
            this.OnDisconnect();
        }

        public void SetPlayerPosition(int position = -1, int set = -1)
        {
            this.seatParent.SetActive(false);
            this.mCurPosition = position;
            this.sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[this.mCurPosition + 1];
            this.selfSit = set;
            this.transform.position = position == -1 ? this.mPlayerPosition.position : UIGame14Root.GetInstance().GetPostion(set).position;
            Debug.Log(position + "    " + set);
        }

        /// <summary>
        /// Shows or hides the waiting overlay and sets isGaming to the opposite, so a waiting seat
        /// counts as out of the hand.
        /// </summary>
        public void ShowGameOverHead(bool isLoading)
        {
            this.ShowGameOverLoadingPoker(isLoading);
            this.isGaming = !isLoading;
        }

        public void SetGameOverState(bool isLoading)
        {
            this.ShowGameOverLoadingPoker(isLoading);
            this.isGaming = !isLoading;
        }

        /// <summary>
        /// Same steps as OnClickHead.
        /// </summary>
        private void OpenPlayerPage()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
            GameObject pag = UIManager.ShowUI("Game14ProfilePage", false);
            if (pag != null)
            {
                Game14ProfilePage yw = pag.GetComponent<Game14ProfilePage>();
                if (yw != null)
                {
                    yw.OpenWindow(this.mRoomMember, 0);
                }
            }
        }
    }
}
