/*
 * Drives a 3D card-table scene: it packs the seats that are open for a given table size into dense
 * slot arrays, maps incoming chair numbers to those slots, and forwards seat, card, chip and
 * dealer-marker updates to the per-seat components. Setup or Init must run first, because every
 * other method reads the slot arrays, the chair map and the pot piles they allocate. The arrays of
 * scene objects are parallel: one index picks a seat's card item, info panel, stack pile and bet
 * pile. Chip amounts are split into at most three heaps and turned into denomination meshes here,
 * for the pile components to draw. A shared list orders the hands that sit in the middle pile, and
 * a counter tracks how many decorative deck cards are visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace PointGame
{
    sealed class Point3DController : MonoBehaviour
    {
        /// <summary>
        /// Pairs a seat's stack pile with its bet pile. Because this is a struct, changes only
        /// stick when made through the array element (for example _playerChips[i].Stack), not
        /// through a local copy.
        /// </summary>
        private struct ChipsPair
        {
            internal Point3DChips Stack;
            internal Point3DChips Bet;
            /// <summary>
            /// Both piles must be assigned before this runs; it initialises each with the owning
            /// controller.
            /// </summary>
            internal void Init(Point3DController controller)
            {
                this.Stack.Init(controller);
                this.Bet.Init(controller);
            }
        }
        /// <summary>
        /// Scene seat objects; the arrays of card items, player info, stack chips and bet chips
        /// share indices, so each must be at least as long as m_CardItems.
        /// </summary>
        [SerializeField] private Point3DCard[] m_CardItems;
        /// <summary>
        /// Its position is the anchor that returned hands are stacked around in the middle.
        /// </summary>
        [SerializeField] private Transform m_MidCardTF;
        [SerializeField] private Point3DChips[] m_PlayerChipsItems;
        /// <summary>
        /// Bet piles, one per scene seat, in the same order as m_CardItems.
        /// </summary>
        [SerializeField] private Point3DChips[] m_SendChipsItems;
        /// <summary>
        /// Pot piles; IsValidPot accepts indices 0 to 2, so at least three are expected.
        /// </summary>
        [SerializeField] private Point3DChips[] m_PoolChipsItems;
        [Header("Chair")]
        [SerializeField] private Point3DPlayerInfo[] m_PlayerInfoItems;
        [Header("Text In Table")]
        [SerializeField]
        private TextMesh m_TableChipPoolCountText;
        [Header("D in table")]
        [SerializeField]
        private GameObject m_DGo;
        /// <summary>
        /// Decorative deck cards; the first capacity * 4 are used and the rest are switched off in
        /// Setup.
        /// </summary>
        [SerializeField]
        private GameObject[] m_FakeCardInMid;
        [Header("Card")]
        [SerializeField] private Mesh[] m_CardMesh = new Mesh[1];
        [Header("Card point in table")]
        [SerializeField]
        Material m_RedMaterial;
        [SerializeField]
        Material m_GreenMaterial;
        [Header("Chips")]
        [SerializeField] private Mesh[] m_ChipsMesh = new Mesh[1];
        /// <summary>
        /// Chip denominations in a 1-2-5 series, ascending; the greedy split in CalcChipHeaps
        /// relies on this order and on the first value being 1, so any remainder can always be paid
        /// out.
        /// </summary>
        internal long[] _CHIPS_FIXED_VALUE_ = new long[] {
1,
2,
5,
10,
20,
50,
100,
200,
500,
1000,
2000,
5000,
10000,
20000,
50000,
100000,
200000,
500000,
1000000,
2000000,
5000000,
10000000,
20000000,
50000000,
100000000,
200000000,
500000000,
1000000000,
2000000000,
5000000000L,
10000000000,
20000000000,
50000000000 };
        /// <summary>
        /// Per-heap limits: heap j only holds chips whose denomination is strictly below
        /// _CHIPS_HEAP_CLIP_[j], and its length sets the maximum number of heaps.
        /// </summary>
        internal long[] _CHIPS_HEAP_CLIP_ = new long[]
        {
            100000,
            100000000,
            100000000000
        };
        /// <summary>
        /// Card items for open seats, indexed by dense slot number rather than by scene index.
        /// </summary>
        private Point3DCard[] _playerCardByChairId;
        private ChipsPair[] _playerChips;
        private Point3DChips[] _tableChips;
        private Point3DPlayerInfo[] _playerInfo;
        /// <summary>
        /// Delay in seconds between seats when dealing is staggered.
        /// </summary>
        private float _CARD_INTERVALS_ = 0.25f;
        /// <summary>
        /// How many of m_FakeCardInMid are currently active, counted from index 0.
        /// </summary>
        private int _curFakeCardInMidShowCount;
        private int _curFakeCardInMidMaxCount;
        private int _curDIndex;
        private int _tableMaxCapacity;
        /// <summary>
        /// Maps an incoming chair number to a slot index; TryMapChair reads it.
        /// </summary>
        private int[] _chair2ItemMap;
        /// <summary>
        /// Running dealer-marker tween, kept so a new move can kill it first.
        /// </summary>
        private DG.Tweening.Tweener _dFlyTw;
        /// <summary>
        /// Order of hands in the middle pile: a chair's position in this list is its stacking
        /// index, and removing one shifts every later chair down by one.
        /// </summary>
        private List<int> _midCardIndexLst = new List<int>();
        /// <summary>
        /// Rotates the chair map so chair 0 lands on slot firstChair and the rest wrap around.
        /// Example with capacity 4 and firstChair 2: the map becomes [2, 3, 0, 1], so chair 1 maps
        /// to slot 3. firstChair must be between 0 and the capacity, and Setup must already have
        /// allocated the map. The result is written to the log.
        /// </summary>
        internal void RotateChairs(int firstChair)
        {
            int num = 0;
            for (int i = firstChair; i < this._tableMaxCapacity; i++)
            {
                this._chair2ItemMap[num] = i;
                num++;
            }
            for (int j = 0; j < firstChair; j++)
            {
                this._chair2ItemMap[num] = j;
                num++;
            }
            string text = string.Empty;
            for (int k = 0; k < this._chair2ItemMap.Length; k++)
            {
                text = text + this._chair2ItemMap[k].ToString() + " - ";
            }
            UnityEngine.Debug.Log(text);
        }
        /// <summary>
        /// Same rotation as RotateChairs: fills the map from firstChair to the end and then wraps
        /// from 0, and logs the result.
        /// </summary>
        internal void SetFirstChair(int firstChair)
        {
            int num = 0;
            for (int i = firstChair; i < this._tableMaxCapacity; i++)
            {
                this._chair2ItemMap[num] = i;
                num++;
            }
            for (int j = 0; j < firstChair; j++)
            {
                this._chair2ItemMap[num] = j;
                num++;
            }
            string text = string.Empty;
            for (int k = 0; k < this._chair2ItemMap.Length; k++)
            {
                text = text + this._chair2ItemMap[k].ToString() + " - ";
            }
            UnityEngine.Debug.Log(text);
        }
        /// <summary>
        /// Resets the state of every scene info panel, including panels of seats closed by Setup.
        /// </summary>
        internal void ResetAllPlayerInfo()
        {
            for (int i = 0; i < this.m_PlayerInfoItems.Length; i++)
            {
                this.m_PlayerInfoItems[i].OnEventResetState();
            }
        }
        /// <summary>
        /// Same loop as ResetAllPlayerInfo, over every scene info panel.
        /// </summary>
        internal void ClearAllPlayerInfo()
        {
            for (int i = 0; i < this.m_PlayerInfoItems.Length; i++)
            {
                this.m_PlayerInfoItems[i].OnEventResetState();
            }
        }
        /// <summary>
        /// Lands any chips in flight on every pile, then empties each bet pile; stacks and pots
        /// keep their amounts. Needs Setup to have run, since both chip arrays are read.
        /// </summary>
        internal void ClearAllChips()
        {
            this.HideAllChips();
            for (int num = 0; num < this._playerChips.Length; num++)
            {
                this._playerChips[num].Bet.Clear();
            }
        }
        /// <summary>
        /// Same steps as ClearAllChips; ResetTable and PayPotToPlayer call this one.
        /// </summary>
        internal void ClearChips()
        {
            this.HideAllChips();
            for (int num = 0; num < this._playerChips.Length; num++)
            {
                this._playerChips[num].Bet.Clear();
            }
        }
        /// <summary>
        /// Builds the seat layout one time only: it returns early once _playerChips exists, and
        /// also for a capacity outside 0 to 7 or missing card items. For each scene index,
        /// UIGame4Root.mSetOpenSet[capacity, index] == 1 marks an open seat, which gets the next
        /// dense slot number along with its info panel and chip piles. Closed seats are hidden. The
        /// number of open entries for a capacity must not exceed the capacity, or the slot arrays
        /// overflow.
        /// </summary>
        internal void Setup(int capacity)
        {
            if (capacity < 0 || capacity > 7)
            {
                return;
            }
            if (this.m_CardItems == null)
            {
                return;
            }
            if (this._playerChips != null)
            {
                return;
            }
            Debug.Log("-----------------init now-------------" + capacity + " " + Time.time);
            this._tableMaxCapacity = capacity;
            // Four decorative deck cards per seat; any beyond that count are turned off.
            this._curFakeCardInMidMaxCount = this._tableMaxCapacity * 4;
            for (int i = this._curFakeCardInMidMaxCount; i < this.m_FakeCardInMid.Length; i++)
            {
                m_FakeCardInMid[i].SetActive(false);
            }
            this._playerInfo = new Point3DPlayerInfo[this._tableMaxCapacity];
            this._playerCardByChairId = new Point3DCard[this._tableMaxCapacity];
            this._chair2ItemMap = new int[this._tableMaxCapacity];
            this._playerChips = new ChipsPair[this._tableMaxCapacity];
            int num = 0;
            int num2 = 0;
            for (int num3 = 0; num3 < this.m_CardItems.Length; num3++)
            {
                num2 = UIGame4Root.mSetOpenSet[capacity, num3];
                if (num2 == 1)
                {
                    this._playerCardByChairId[num] = this.m_CardItems[num3];
                    this._playerCardByChairId[num].Init(num, this);
                    this._playerCardByChairId[num].ShowSeat();
                    // The chair map starts as the identity; RotateChairs or SetFirstChair can
                    // shift it afterwards.
                    this._chair2ItemMap[num] = num;
                    this._playerInfo[num] = this.m_PlayerInfoItems[num3];
                    this._playerChips[num].Stack = this.m_PlayerChipsItems[num3];
                    this._playerChips[num].Bet = this.m_SendChipsItems[num3];
                    // Init runs after both piles are assigned, because it initialises Stack and
                    // Bet.
                    this._playerChips[num].Init(this);
                    num++;
                }
                else
                {
                    this.m_CardItems[num3].HideSeat();
                    this.m_PlayerInfoItems[num3].SetUIOutRollState();
                    this.m_PlayerChipsItems[num3].Hide();
                    this.m_SendChipsItems[num3].Hide();
                }
            }
            // Copies every pot pile and initialises it; HideAllChips and the pot methods rely on
            // this array.
            this._tableChips = new Point3DChips[this.m_PoolChipsItems.Length];
            for (int num3 = 0; num3 < this.m_PoolChipsItems.Length; num3++)
            {
                this._tableChips[num3] = this.m_PoolChipsItems[num3];
                this._tableChips[num3].Init(this);
            }
            // Sends every hand to the middle pile, which also gives every slot an entry in
            // _midCardIndexLst.
            this.CollectAllCards(false);
        }
        /// <summary>
        /// Identical to Setup, including the guard that lets it run only once.
        /// </summary>
        internal void Init(int capacity)
        {
            if (capacity < 0 || capacity > 7)
            {
                return;
            }
            if (this.m_CardItems == null)
            {
                return;
            }
            if (this._playerChips != null)
            {
                return;
            }
            Debug.Log("-----------------init now-------------" + capacity + " " + Time.time);
            this._tableMaxCapacity = capacity;
            this._curFakeCardInMidMaxCount = this._tableMaxCapacity * 4;
            for (int i = this._curFakeCardInMidMaxCount; i < this.m_FakeCardInMid.Length; i++)
            {
                m_FakeCardInMid[i].SetActive(false);
            }
            this._playerInfo = new Point3DPlayerInfo[this._tableMaxCapacity];
            this._playerCardByChairId = new Point3DCard[this._tableMaxCapacity];
            this._chair2ItemMap = new int[this._tableMaxCapacity];
            this._playerChips = new ChipsPair[this._tableMaxCapacity];
            int num = 0;
            int num2 = 0;
            for (int num3 = 0; num3 < this.m_CardItems.Length; num3++)
            {
                num2 = UIGame4Root.mSetOpenSet[capacity, num3];
                if (num2 == 1)
                {
                    this._playerCardByChairId[num] = this.m_CardItems[num3];
                    this._playerCardByChairId[num].Init(num, this);
                    this._playerCardByChairId[num].ShowSeat();
                    this._chair2ItemMap[num] = num;
                    this._playerInfo[num] = this.m_PlayerInfoItems[num3];
                    this._playerChips[num].Stack = this.m_PlayerChipsItems[num3];
                    this._playerChips[num].Bet = this.m_SendChipsItems[num3];
                    this._playerChips[num].Init(this);
                    num++;
                }
                else
                {
                    this.m_CardItems[num3].HideSeat();
                    this.m_PlayerInfoItems[num3].SetUIOutRollState();
                    this.m_PlayerChipsItems[num3].Hide();
                    this.m_SendChipsItems[num3].Hide();
                }
            }
            this._tableChips = new Point3DChips[this.m_PoolChipsItems.Length];
            for (int num3 = 0; num3 < this.m_PoolChipsItems.Length; num3++)
            {
                this._tableChips[num3] = this.m_PoolChipsItems[num3];
                this._tableChips[num3].Init(this);
            }
            this.CollectAllCards(false);
        }
        /// <summary>
        /// Rebuilds the seat layout on every call, with no run-once guard, and additionally sets
        /// each card item's seat number, puts info panels in roll state and shows both chip piles.
        /// It leaves the deck cards and pot piles as they are, so Setup or Init must still have
        /// run. Any chair rotation is lost, because the map is reset to the identity.
        /// </summary>
        internal void SetupSeats(int capacity)
        {
            if (capacity < 0 || capacity > 7)
            {
                return;
            }
            if (this.m_CardItems == null)
            {
                return;
            }
            this._tableMaxCapacity = capacity;
            this._playerInfo = new Point3DPlayerInfo[this._tableMaxCapacity];
            this._playerCardByChairId = new Point3DCard[this._tableMaxCapacity];
            this._chair2ItemMap = new int[this._tableMaxCapacity];
            this._playerChips = new ChipsPair[this._tableMaxCapacity];
            int num = 0;
            int num2 = 0;
            for (int num3 = 0; num3 < this.m_CardItems.Length; num3++)
            {
                num2 = UIGame4Root.mSetOpenSet[capacity, num3];
                if (num2 == 1)
                {
                    this._playerCardByChairId[num] = this.m_CardItems[num3];
                    this._playerCardByChairId[num].Init(num, this);
                    this._playerCardByChairId[num].SetSeat(num);
                    this._playerCardByChairId[num].ShowSeat();
                    this._chair2ItemMap[num] = num;
                    this._playerInfo[num] = this.m_PlayerInfoItems[num3];
                    this._playerInfo[num].SetUIInRollState();
                    this._playerChips[num].Stack = this.m_PlayerChipsItems[num3];
                    this._playerChips[num].Stack.Show();
                    this._playerChips[num].Bet = this.m_SendChipsItems[num3];
                    this._playerChips[num].Bet.Show();
                    this._playerChips[num].Init(this);
                    num++;
                }
                else
                {
                    this.m_CardItems[num3].HideSeat();
                    this.m_PlayerInfoItems[num3].SetUIOutRollState();
                    this.m_PlayerChipsItems[num3].Hide();
                    this.m_SendChipsItems[num3].Hide();
                }
            }
            this.CollectAllCards(false);
        }
        /// <summary>
        /// Same steps as SetupSeats.
        /// </summary>
        internal void RebuildSeats(int capacity)
        {
            if (capacity < 0 || capacity > 7)
            {
                return;
            }
            if (this.m_CardItems == null)
            {
                return;
            }
            this._tableMaxCapacity = capacity;
            this._playerInfo = new Point3DPlayerInfo[this._tableMaxCapacity];
            this._playerCardByChairId = new Point3DCard[this._tableMaxCapacity];
            this._chair2ItemMap = new int[this._tableMaxCapacity];
            this._playerChips = new ChipsPair[this._tableMaxCapacity];
            int num = 0;
            int num2 = 0;
            for (int num3 = 0; num3 < this.m_CardItems.Length; num3++)
            {
                num2 = UIGame4Root.mSetOpenSet[capacity, num3];
                if (num2 == 1)
                {
                    this._playerCardByChairId[num] = this.m_CardItems[num3];
                    this._playerCardByChairId[num].Init(num, this);
                    this._playerCardByChairId[num].SetSeat(num);
                    this._playerCardByChairId[num].ShowSeat();
                    this._chair2ItemMap[num] = num;
                    this._playerInfo[num] = this.m_PlayerInfoItems[num3];
                    this._playerInfo[num].SetUIInRollState();
                    this._playerChips[num].Stack = this.m_PlayerChipsItems[num3];
                    this._playerChips[num].Stack.Show();
                    this._playerChips[num].Bet = this.m_SendChipsItems[num3];
                    this._playerChips[num].Bet.Show();
                    this._playerChips[num].Init(this);
                    num++;
                }
                else
                {
                    this.m_CardItems[num3].HideSeat();
                    this.m_PlayerInfoItems[num3].SetUIOutRollState();
                    this.m_PlayerChipsItems[num3].Hide();
                    this.m_SendChipsItems[num3].Hide();
                }
            }
            this.CollectAllCards(false);
        }
        /// <summary>
        /// Optionally sends all hands to the middle, clears bet piles and removes the dark mask
        /// from every seat's head.
        /// </summary>
        internal void ResetTable(bool collectCards = true)
        {
            if (collectCards)
            {
                this.CollectAllCards(false);
            }
            this.ClearChips();
            for (int i = 0; i < this._playerInfo.Length; i++)
            {
                this._playerInfo[i].OnEventHeadBlackMask_Show(false);
            }
        }
        /// <summary>
        /// Same steps as ResetTable.
        /// </summary>
        internal void ClearTable(bool collectCards = true)
        {
            if (collectCards)
            {
                this.CollectAllCards(false);
            }
            this.ClearChips();
            for (int i = 0; i < this._playerInfo.Length; i++)
            {
                this._playerInfo[i].OnEventHeadBlackMask_Show(false);
            }
        }
        /// <summary>
        /// Empties both piles of every slot; the loop bound equals _playerChips.Length, because
        /// Setup sized that array to the capacity.
        /// </summary>
        internal void ResetAllPlayerChips()
        {
            for (int num = 0; num < this._tableMaxCapacity; num++)
            {
                this._playerChips[num].Stack.Clear();
                this._playerChips[num].Bet.Clear();
            }
        }
        /// <summary>
        /// Same steps as ResetAllPlayerChips.
        /// </summary>
        internal void ClearPlayerChips()
        {
            for (int num = 0; num < this._tableMaxCapacity; num++)
            {
                this._playerChips[num].Stack.Clear();
                this._playerChips[num].Bet.Clear();
            }
        }
        /// <summary>
        /// Passes the status to the mapped seat's info panel; chairs outside 0 to capacity-1 are
        /// ignored.
        /// </summary>
        internal void SetChairStatus(int chair, DominoProto.ChairStatus status)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].SetUI(status);
        }
        /// <summary>
        /// Same as SetChairStatus.
        /// </summary>
        internal void UpdateChairStatus(int chair, DominoProto.ChairStatus status)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].SetUI(status);
        }
        /// <summary>
        /// Places the dealer marker, doing nothing when no marker object is assigned.
        /// </summary>
        private void SetDealerPosition(Vector3 position)
        {
            if (this.m_DGo != null)
            {
                this.m_DGo.transform.position = position;
            }
        }
        /// <summary>
        /// Sets the same mode on every open seat's info panel.
        /// </summary>
        internal void ApplyToAllPlayers(battleplayermode value)
        {
            for (int num = 0; num < this._playerInfo.Length; num++)
            {
                this._playerInfo[num].SetUIMode(value);
            }
        }
        /// <summary>
        /// Same as ApplyToAllPlayers.
        /// </summary>
        internal void UpdateAllPlayers(battleplayermode value)
        {
            for (int i = 0; i < this._playerInfo.Length; i++)
            {
                this._playerInfo[i].SetUIMode(value);
            }
        }
        /// <summary>
        /// Shows a room member at their seat: lands flying chips, redraws the stack with
        /// member.jetton and no label, then fills the info panel. A null member or an out-of-range
        /// chair does nothing.
        /// </summary>
        internal void ApplyMember(ClientProto.RoomMember member)
        {
            if (member == null)
            {
                return;
            }
            int num = member.chair;
            if (!this.TryMapChair(ref num))
            {
                return;
            }
            this.HidePlayerChips(num);
            this._playerChips[num].Stack.Clear();
            this._playerChips[num].Stack.SetMarkedAmount(UIPointPlayerChip.ChipType.NONE, member.jetton);
            this._playerInfo[num].SetUI(member);
        }
        /// <summary>
        /// Same steps as ApplyMember.
        /// </summary>
        internal void SetMember(ClientProto.RoomMember member)
        {
            if (member == null)
            {
                return;
            }
            int chair = member.chair;
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.HidePlayerChips(chair);
            this._playerChips[chair].Stack.Clear();
            this._playerChips[chair].Stack.SetMarkedAmount(UIPointPlayerChip.ChipType.NONE, member.jetton);
            this._playerInfo[chair].SetUI(member);
        }
        /// <summary>
        /// Restores a seat from history data. When there are no hand cards, or betState is 1, the
        /// hand is sent to the middle without animation; otherwise the stored cards are shown.
        /// Sending a hand to the middle registers the slot in _midCardIndexLst if it is missing.
        /// </summary>
        internal void ApplyMemberHistory(DominoProto.hisMemberInfo info)
        {
            if (info == null)
            {
                return;
            }
            int iChairId = info.iChairId;
            if (!this.TryMapChair(ref iChairId))
            {
                return;
            }
            this._playerInfo[iChairId].SetUIDataInRollPage(info);
            if (info.handCards == null || info.handCards.Length == 0 || info.betState == 1)
            {
                this._playerCardByChairId[iChairId].ReturnToMiddle(this.GetMiddleIndex(iChairId), this.m_MidCardTF.position, false);
                return;
            }
            this._playerCardByChairId[iChairId].ShowHand(info.handCards, info.handCards.Length);
        }
        /// <summary>
        /// Same steps as ApplyMemberHistory.
        /// </summary>
        internal void RestoreMember(DominoProto.hisMemberInfo info)
        {
            if (info == null)
            {
                return;
            }
            int iChairId = info.iChairId;
            if (!this.TryMapChair(ref iChairId))
            {
                return;
            }
            this._playerInfo[iChairId].SetUIDataInRollPage(info);
            if (info.handCards == null || info.handCards.Length == 0 || info.betState == 1)
            {
                this._playerCardByChairId[iChairId].ReturnToMiddle(this.GetMiddleIndex(iChairId), this.m_MidCardTF.position, false);
                return;
            }
            this._playerCardByChairId[iChairId].ShowHand(info.handCards, info.handCards.Length);
        }
        /// <summary>
        /// Passes the remaining and total time to the mapped seat's timer fill.
        /// </summary>
        internal void UpdatePlayerInfo(int chair, int leftTime, int totalTime)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].SetFillAmount(leftTime, totalTime);
        }
        /// <summary>
        /// Same as UpdatePlayerInfo.
        /// </summary>
        internal void RefreshPlayerInfo(int chair, int leftTime, int totalTime)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].SetFillAmount(leftTime, totalTime);
        }
        /// <summary>
        /// Resets the mapped seat panel's position state.
        /// </summary>
        internal void ClearPlayerState(int chair)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].OnEventResetPostion();
        }
        /// <summary>
        /// Same as ClearPlayerState.
        /// </summary>
        internal void ResetPlayerState(int chair)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].OnEventResetPostion();
        }
        /// <summary>
        /// Handles a leaving player. ShowBetChips is called with the raw chair before the local
        /// mapping, because it maps the chair itself and a second mapping would pick the wrong
        /// slot. The hand goes to the middle, the stack is emptied, and the panel is re-initialised
        /// with the raw chair number kept in num.
        /// </summary>
        internal void PlayerLeave(int chair, long amount)
        {
            int num = chair;
            this.ShowBetChips(UIPointPlayerChip.ChipType.NONE, chair, amount);
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].ReturnToMiddle(this.GetMiddleIndex(chair), this.m_MidCardTF.position, false);
            this._playerChips[chair].Stack.Clear();
            this._playerInfo[chair].Init(num);
            this._playerInfo[chair].ResetSpecialResult();
        }
        /// <summary>
        /// Same steps as PlayerLeave.
        /// </summary>
        internal void OnPlayerLeave(int chair, long amount)
        {
            int num = chair;
            this.ShowBetChips(UIPointPlayerChip.ChipType.NONE, chair, amount);
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].ReturnToMiddle(this.GetMiddleIndex(chair), this.m_MidCardTF.position, false);
            this._playerChips[chair].Stack.Clear();
            this._playerInfo[chair].Init(num);
            this._playerInfo[chair].ResetSpecialResult();
        }
        /// <summary>
        /// Moves the dealer marker to the mapped seat. A running move is killed without completing
        /// it, so two tweens never fight. When animated, the marker moves over 0.5 seconds and is
        /// snapped exactly on completion, which also clears the tween reference. _curDIndex stores
        /// the mapped slot, not the raw chair.
        /// </summary>
        internal void SetDealer(int chair, bool animate)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            if (this.m_DGo == null)
            {
                return;
            }
            if (this._dFlyTw != null)
            {
                this._dFlyTw.Kill(false);
            }
            Vector3 newpos = this._playerInfo[chair].GetDealerPosition();
            if (animate)
            {
                this._dFlyTw = m_DGo.transform.DOMove(newpos, 0.5F).OnComplete(() => {
                    this.SetDealerPosition(newpos);
                    this._dFlyTw = null;
                });
            }
            else
            {
                this.SetDealerPosition(newpos);
            }
            this._curDIndex = chair;
        }
        /// <summary>
        /// Same steps as SetDealer.
        /// </summary>
        internal void MoveDealer(int chair, bool animate)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            if (this.m_DGo == null)
            {
                return;
            }
            if (this._dFlyTw != null)
            {
                this._dFlyTw.Kill(false);
            }
            Vector3 newpos = this._playerInfo[chair].GetDealerPosition();
            if (animate)
            {
                this._dFlyTw = m_DGo.transform.DOMove(newpos, 0.5F).OnComplete(() => {
                    this.SetDealerPosition(newpos);
                    this._dFlyTw = null;
                });
            }
            else
            {
                this.SetDealerPosition(newpos);
            }
            this._curDIndex = chair;
        }
        /// <summary>
        /// Empties a seat: the panel is re-initialised with the raw chair number, both piles are
        /// cleared and the hand returns to the middle without animation.
        /// </summary>
        internal void ClearSeat(int chair)
        {
            int num = chair;
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].Init(num);
            this._playerChips[chair].Stack.Clear();
            this._playerChips[chair].Bet.Clear();
            int num2 = this.GetMiddleIndex(chair);
            this._playerCardByChairId[chair].ReturnToMiddle(num2, this.m_MidCardTF.position, false);
        }
        /// <summary>
        /// Same steps as ClearSeat.
        /// </summary>
        internal void ResetSeat(int chair)
        {
            int num = chair;
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerInfo[chair].Init(num);
            this._playerChips[chair].Stack.Clear();
            this._playerChips[chair].Bet.Clear();
            int num2 = this.GetMiddleIndex(chair);
            this._playerCardByChairId[chair].ReturnToMiddle(num2, this.m_MidCardTF.position, false);
        }
        /// <summary>
        /// Shows count more deck cards, capped at capacity * 4. The loop starts one before the
        /// current count, so it switches on the already visible top card again. Example with 3
        /// visible, count 4 and a cap of 16: cards 2 to 6 are activated and the count becomes 7.
        /// </summary>
        internal void AddDeckCards(int count)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }
            int num = this._curFakeCardInMidShowCount + count;
            if (num > this._curFakeCardInMidMaxCount)
            {
                num = this._curFakeCardInMidMaxCount;
            }
            int num2 = Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0, _curFakeCardInMidMaxCount);
            for (int i = num2; i < num; i++)
            {
                if (i >= this._curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }
                this.m_FakeCardInMid[i].SetActive(true);
            }
            this._curFakeCardInMidShowCount = num;
        }
        /// <summary>
        /// Same steps as AddDeckCards.
        /// </summary>
        internal void ShowDeckCards(int count)
        {
            if (this.m_FakeCardInMid == null)
            {
                return;
            }
            int num = this._curFakeCardInMidShowCount + count;
            if (num > this._curFakeCardInMidMaxCount)
            {
                num = this._curFakeCardInMidMaxCount;
            }
            int num2 = Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0, _curFakeCardInMidMaxCount);
            for (int i = num2; i < num; i++)
            {
                if (i >= this._curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }
                this.m_FakeCardInMid[i].SetActive(true);
            }
            this._curFakeCardInMidShowCount = num;
        }
        /// <summary>
        /// Hides count deck cards from the top down, never going below zero. Example with 7 visible
        /// and count 3: cards 6, 5 and 4 are deactivated and the count becomes 4.
        /// </summary>
        internal void TakeDeckCards(int count)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }
            int num = this._curFakeCardInMidShowCount - count;
            if (num < 0)
            {
                num = 0;
            }
            for (int i = this._curFakeCardInMidShowCount - 1; i >= num; i--)
            {
                if (i >= this._curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }
                this.m_FakeCardInMid[i].SetActive(false);
            }
            this._curFakeCardInMidShowCount = num;
        }
        /// <summary>
        /// Same steps as TakeDeckCards.
        /// </summary>
        internal void RemoveDeckCards(int count)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }
            int num = this._curFakeCardInMidShowCount - count;
            if (num < 0)
            {
                num = 0;
            }
            for (int i = this._curFakeCardInMidShowCount - 1; i >= num; i--)
            {
                if (i >= this._curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }
                this.m_FakeCardInMid[i].SetActive(false);
            }
            this._curFakeCardInMidShowCount = num;
        }
        /// <summary>
        /// Hides the whole deck by taking the full capacity, then hides every seat's undealt tiles.
        /// </summary>
        internal void ClearMiddleDeck()
        {
            this.TakeDeckCards(this._curFakeCardInMidMaxCount);
            for (int num = 0; num < this._playerCardByChairId.Length; num++)
            {
                this._playerCardByChairId[num].HideUndealtTiles();
            }
        }
        /// <summary>
        /// Same steps as ClearMiddleDeck.
        /// </summary>
        internal void HideMiddleDeck()
        {
            this.TakeDeckCards(this._curFakeCardInMidMaxCount);
            for (int num = 0; num < this._playerCardByChairId.Length; num++)
            {
                this._playerCardByChairId[num].HideUndealtTiles();
            }
        }
        /// <summary>
        /// Activates the first capacity * 4 deck cards with no bounds check, so m_FakeCardInMid
        /// must hold at least that many, then sends every hand back to the middle.
        /// </summary>
        internal void FillMiddleDeck()
        {
            for (int i = 0; i < _curFakeCardInMidMaxCount; i++)
            {
                m_FakeCardInMid[i].SetActive(true);
            }
            this._curFakeCardInMidShowCount = _curFakeCardInMidMaxCount;
            this.CollectAllCards(false);
        }
        /// <summary>
        /// Same steps as FillMiddleDeck.
        /// </summary>
        internal void RefillMiddleDeck()
        {
            for (int i = 0; i < _curFakeCardInMidMaxCount; i++)
            {
                m_FakeCardInMid[i].SetActive(true);
            }
            this._curFakeCardInMidShowCount = _curFakeCardInMidMaxCount;
            this.CollectAllCards(false);
        }
        /// <summary>
        /// Deals tiles to the given chairs. The caller's array is rewritten in place with slot
        /// indices, and invalid chairs become slot 0. selfDealt is worked out from the raw chair
        /// numbers before mapping. An instant part is dealt first at ceil(instantCount / chairs)
        /// tiles per seat: for example, instantCount 5 over 2 chairs gives 3 tiles each, and then
        /// startIndex grows by 3 and count drops by 3. The rest is dealt with a stagger: with 3
        /// chairs the delays are 0, 0.25 and 0.5 seconds and the cycle is 0.75 seconds.
        /// </summary>
        internal void DealCards(int[] chairs, int[] myCards, int startIndex, int count, int instantCount, bool animate)
        {
            if (chairs == null)
            {
                return;
            }
            bool selfDealt = false;
            for (int i = 0; i < chairs.Length; i++)
            {
                if (!selfDealt)
                {
                    selfDealt = (chairs[i] == LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair());
                }
                if (!this.TryMapChair(ref chairs[i]))
                {
                    chairs[i] = 0;
                }
            }
            int num = chairs.Length;
            float num2 = 0f;
            if (instantCount > 0)
            {
                int num3 = Mathf.CeilToInt((float)instantCount / chairs.Length);
                for (int j = 0; j < num; j++)
                {
                    this._playerCardByChairId[chairs[j]].DealTiles(animate, startIndex, num3, false, 0f, 0f, false, false);
                }
                startIndex += num3;
                count -= num3;
            }
            if (count > 0)
            {
                float num4 = this._CARD_INTERVALS_ * chairs.Length;
                for (int k = 0; k < chairs.Length; k++)
                {
                    num2 = this._CARD_INTERVALS_ * k;
                    // The seventh argument is true only for the first scene card item when myCards
                    // is non-empty; that same item later receives myCards.
                    this._playerCardByChairId[chairs[k]].DealTiles(animate, startIndex, count, true, num2, num4, this._playerCardByChairId[chairs[k]] == this.m_CardItems[0] && myCards != null && myCards.Length > 0, selfDealt);
                }
            }
            // Dealt seats leave the middle pile order; each removal shifts later entries down by
            // one index.
            for (int l = 0; l < chairs.Length; l++)
            {
                this.ReleaseMiddleIndex(chairs[l]);
            }
            if (myCards != null)
            {
                this.m_CardItems[0].SetMyCards(myCards);
            }
        }
        /// <summary>
        /// Same steps as DealCards, including the in-place rewrite of the chairs array.
        /// </summary>
        internal void DealHands(int[] chairs, int[] myCards, int startIndex, int count, int instantCount, bool animate)
        {
            if (chairs == null)
            {
                return;
            }
            bool selfDealt = false;
            for (int i = 0; i < chairs.Length; i++)
            {
                if (!selfDealt)
                {
                    selfDealt = (chairs[i] == LMMonoSingleton<LobbyManager>.GetInstance().GetSelfChair());
                }
                if (!this.TryMapChair(ref chairs[i]))
                {
                    chairs[i] = 0;
                }
            }
            int num = chairs.Length;
            float num2 = 0f;
            if (instantCount > 0)
            {
                int num3 = Mathf.CeilToInt((float)instantCount / chairs.Length);
                for (int j = 0; j < num; j++)
                {
                    this._playerCardByChairId[chairs[j]].DealTiles(animate, startIndex, num3, false, 0f, 0f, false, false);
                }
                startIndex += num3;
                count -= num3;
            }
            if (count > 0)
            {
                float num4 = this._CARD_INTERVALS_ * chairs.Length;
                for (int k = 0; k < chairs.Length; k++)
                {
                    num2 = this._CARD_INTERVALS_ * k;
                    this._playerCardByChairId[chairs[k]].DealTiles(animate, startIndex, count, true, num2, num4, this._playerCardByChairId[chairs[k]] == this.m_CardItems[0] && myCards != null && myCards.Length > 0, selfDealt);
                }
            }
            for (int l = 0; l < chairs.Length; l++)
            {
                this.ReleaseMiddleIndex(chairs[l]);
            }
            if (myCards != null)
            {
                this.m_CardItems[0].SetMyCards(myCards);
            }
        }
        /// <summary>
        /// Walks every slot, giving it a middle index if it has none, and asks its card item to
        /// update in the middle. When that returns true, the slot's entry is removed from the
        /// middle order again.
        /// </summary>
        internal void UpdateMiddleCards()
        {
            for (int num = 0; num < this._playerCardByChairId.Length; num++)
            {
                int num2 = this.GetMiddleIndex(num);
                if (this._playerCardByChairId[num].UpdateInMiddle(num2, this.m_MidCardTF.position))
                {
                    this.ReleaseMiddleIndex(num);
                }
            }
        }
        /// <summary>
        /// Same steps as UpdateMiddleCards.
        /// </summary>
        internal void RefreshMiddleCards()
        {
            for (int i = 0; i < this._playerCardByChairId.Length; i++)
            {
                int num = this.GetMiddleIndex(i);
                if (this._playerCardByChairId[i].UpdateInMiddle(num, this.m_MidCardTF.position))
                {
                    this.ReleaseMiddleIndex(i);
                }
            }
        }
        /// <summary>
        /// Places the hand at the seat and turns it face up. cards must be non-null, since its
        /// length sets how many tiles are placed.
        /// </summary>
        internal void RevealHandCards(int chair, int[] cards, bool flag = false)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].PlaceTilesAtSeat(0, cards.Length, false);
            this._playerCardByChairId[chair].TurnFaceUp(cards, flag);
        }
        /// <summary>
        /// Same steps as RevealHandCards.
        /// </summary>
        internal void ShowHandCards(int chair, int[] cards, bool flag = false)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].PlaceTilesAtSeat(0, cards.Length, false);
            this._playerCardByChairId[chair].TurnFaceUp(cards, flag);
        }
        /// <summary>
        /// Shows count cards from cards at the mapped seat.
        /// </summary>
        internal void ApplyHandCards(int chair, int[] cards, int count)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].ShowHand(cards, count);
        }
        /// <summary>
        /// Same as ApplyHandCards.
        /// </summary>
        internal void SetHandCards(int chair, int[] cards, int count)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].ShowHand(cards, count);
        }
        /// <summary>
        /// Returns the chair's stacking position in the middle pile, appending the chair when it is
        /// missing. Example: with the list [2, 0], chair 0 gives 1 and chair 1 is appended and
        /// gives 2.
        /// </summary>
        private int GetMiddleIndex(int chair)
        {
            int num = this._midCardIndexLst.IndexOf(chair);
            if (num == -1)
            {
                num = this._midCardIndexLst.Count;
                this._midCardIndexLst.Add(chair);
            }
            return num;
        }
        /// <summary>
        /// Removes the chair's entry; every chair after it moves up one stacking position.
        /// </summary>
        private void ReleaseMiddleIndex(int chair)
        {
            if (this._midCardIndexLst.Contains(chair))
            {
                this._midCardIndexLst.Remove(chair);
            }
        }
        /// <summary>
        /// Folds a seat: its hand goes to the middle at the seat's stacking index and a dark mask
        /// covers the head.
        /// </summary>
        internal void ReturnPlayerCards(int chair, bool animate = false)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            int index = this.GetMiddleIndex(chair);
            this._playerCardByChairId[chair].ReturnToMiddle(index, this.m_MidCardTF.position, animate);
            this._playerInfo[chair].OnEventHeadBlackMask_Show(true);
        }
        /// <summary>
        /// Same steps as ReturnPlayerCards.
        /// </summary>
        internal void FoldPlayerCards(int chair, bool animate = false)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            int index = this.GetMiddleIndex(chair);
            this._playerCardByChairId[chair].ReturnToMiddle(index, this.m_MidCardTF.position, animate);
            this._playerInfo[chair].OnEventHeadBlackMask_Show(true);
        }
        /// <summary>
        /// Sends every slot's hand to the middle. Slots are already dense indices, so no chair
        /// mapping is applied. Before Setup the array is null and nothing happens.
        /// </summary>
        internal void ReturnAllCards(bool animate)
        {
            if (this._playerCardByChairId != null)
            {
                int index = 0;
                for (int num = 0; num < this._playerCardByChairId.Length; num++)
                {
                    index = this.GetMiddleIndex(num);
                    this._playerCardByChairId[num].ReturnToMiddle(index, this.m_MidCardTF.position, animate);
                }
            }
        }
        /// <summary>
        /// Same steps as ReturnAllCards; the setup methods call this one.
        /// </summary>
        internal void CollectAllCards(bool animate)
        {
            if (this._playerCardByChairId != null)
            {
                int index = 0;
                for (int num = 0; num < this._playerCardByChairId.Length; num++)
                {
                    index = this.GetMiddleIndex(num);
                    this._playerCardByChairId[num].ReturnToMiddle(index, this.m_MidCardTF.position, animate);
                }
            }
        }
        /// <summary>
        /// Shows a seat's last card with the three flags passed through to the card item.
        /// </summary>
        internal void SetPlayerCard(int chair, int card, bool first = false, bool second = false, bool third = false)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].ShowLastCard(card, first, second, third);
        }
        /// <summary>
        /// Same as SetPlayerCard.
        /// </summary>
        internal void PlayCard(int chair, int card, bool first = false, bool second = false, bool third = false)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this._playerCardByChairId[chair].ShowLastCard(card, first, second, third);
        }
        /// <summary>
        /// Turns a two-digit tile value into a triangular mesh index: the tens digit selects a row,
        /// row r holds 7 - r entries, and the units digit minus the tens digit is the offset within
        /// that row. Example: value 25 gives 7 + 6 + (5 - 2) = 16, and value 0 gives 0. The result
        /// is clamped to the mesh array.
        /// </summary>
        internal Mesh GetCardMesh(int value)
        {
            int index = 0;
            int low = value / 10;
            for (int i = 0; i < low; i++)
            {
                index += 7 - i;
            }
            index += value % 10 - low;
            index = Mathf.Clamp(index, 0, this.m_CardMesh.Length - 1);
            return this.m_CardMesh[index];
        }
        /// <summary>
        /// Same calculation as GetCardMesh.
        /// </summary>
        internal Mesh GetTileMesh(int value)
        {
            int index = 0;
            int low = value / 10;
            for (int i = 0; i < low; i++)
            {
                index += 7 - i;
            }
            index += value % 10 - low;
            index = Mathf.Clamp(index, 0, this.m_CardMesh.Length - 1);
            return this.m_CardMesh[index];
        }
        /// <summary>
        /// A point of 9 uses the red material; every other point uses green.
        /// </summary>
        internal Material GetPointMaterial(int point)
        {
            if (point == 9)
            {
                return this.m_RedMaterial;
            }
            return this.m_GreenMaterial;
        }
        /// <summary>
        /// Same as GetPointMaterial.
        /// </summary>
        internal Material GetCardPointMaterial(int point)
        {
            if (point == 9)
            {
                return this.m_RedMaterial;
            }
            return this.m_GreenMaterial;
        }
        /// <summary>
        /// Splits amount into up to three heaps and returns the chip count across them, with each
        /// heap's meshes listed largest first. Heap i takes rest modulo its limit, or the whole
        /// limit when that is zero. Example: 250000 gives heaps 50000 and 200000; 100000 stays in
        /// heap 0 as 100000. Zero or negative amounts return empty arrays and 0.
        /// </summary>
        internal int CalcChipHeaps(long amount, out long[] heaps, out Mesh[][] meshes)
        {
            if (amount <= 0)
            {
                heaps = new long[0];
                meshes = new Mesh[0][];
                return 0;
            }
            heaps = new long[this._CHIPS_HEAP_CLIP_.Length];
            meshes = null;
            int heapCount = -1;
            long rest = amount;
            for (int i = 0; i < this._CHIPS_HEAP_CLIP_.Length; i++)
            {
                if (rest <= 0)
                {
                    break;
                }
                heaps[i] = rest % this._CHIPS_HEAP_CLIP_[i];
                if (heaps[i] <= 0)
                {
                    heaps[i] = this._CHIPS_HEAP_CLIP_[i];
                }
                heapCount = i + 1;
                rest -= heaps[i];
            }
            // Logs an error and returns empty results when the loop filled no heap.
            if (heapCount == -1)
            {
                Debug.LogError("error at calc heap array: " + amount.ToString());
                heaps = new long[0];
                meshes = new Mesh[0][];
                return 0;
            }
            // meshes has one entry per filled heap; unfilled heaps hold 0 and are skipped below,
            // so their index never reaches meshes.
            meshes = new Mesh[heapCount][];
            int num = 0;
            long value = 0;
            int total = 0;
            List<Mesh> list = new List<Mesh>();
            for (int j = 0; j < heaps.Length; j++)
            {
                num = 0;
                value = heaps[j];
                // Counts the denominations that are both below this heap's limit and no larger
                // than its value; num - 1 is then the largest usable index. Example: value 50000
                // in heap 0 gives num 16, so index 15, the 50000 chip.
                for (int k = 0; k < this._CHIPS_FIXED_VALUE_.Length; k++)
                {
                    if (this._CHIPS_HEAP_CLIP_[j] > this._CHIPS_FIXED_VALUE_[k] && value >= this._CHIPS_FIXED_VALUE_[k])
                    {
                        num++;
                    }
                    else
                    {
                        break;
                    }
                }
                if (num == 0)
                {
                    continue;
                }
                if (num > 0)
                {
                    num--;
                }
                list.Clear();
                int index = num;
                // Greedy payout from the largest usable denomination down. Because the smallest
                // denomination is 1, value reaches 0 before index passes 0. Example: 100000 in
                // heap 0 becomes two 50000 chips.
                while (index >= 0)
                {
                    if (value >= this._CHIPS_FIXED_VALUE_[index])
                    {
                        value -= this._CHIPS_FIXED_VALUE_[index];
                        list.Add(this.m_ChipsMesh[index]);
                        total++;
                    }
                    else
                    {
                        index--;
                    }
                }
                meshes[j] = list.ToArray();
            }
            return total;
        }
        /// <summary>
        /// Same algorithm as CalcChipHeaps.
        /// </summary>
        internal int BuildChipHeaps(long amount, out long[] heaps, out Mesh[][] meshes)
        {
            if (amount <= 0)
            {
                heaps = new long[0];
                meshes = new Mesh[0][];
                return 0;
            }
            heaps = new long[this._CHIPS_HEAP_CLIP_.Length];
            meshes = null;
            int heapCount = -1;
            long rest = amount;
            for (int i = 0; i < this._CHIPS_HEAP_CLIP_.Length; i++)
            {
                if (rest <= 0)
                {
                    break;
                }
                heaps[i] = rest % this._CHIPS_HEAP_CLIP_[i];
                if (heaps[i] <= 0)
                {
                    heaps[i] = this._CHIPS_HEAP_CLIP_[i];
                }
                heapCount = i + 1;
                rest -= heaps[i];
            }
            if (heapCount == -1)
            {
                Debug.LogError("error at calc heap array: " + amount.ToString());
                heaps = new long[0];
                meshes = new Mesh[0][];
                return 0;
            }
            meshes = new Mesh[heapCount][];
            int num = 0;
            long value = 0;
            int total = 0;
            List<Mesh> list = new List<Mesh>();
            for (int j = 0; j < heaps.Length; j++)
            {
                num = 0;
                value = heaps[j];
                for (int k = 0; k < this._CHIPS_FIXED_VALUE_.Length; k++)
                {
                    if (this._CHIPS_HEAP_CLIP_[j] > this._CHIPS_FIXED_VALUE_[k] && value >= this._CHIPS_FIXED_VALUE_[k])
                    {
                        num++;
                    }
                    else
                    {
                        break;
                    }
                }
                if (num == 0)
                {
                    continue;
                }
                if (num > 0)
                {
                    num--;
                }
                list.Clear();
                int index = num;
                while (index >= 0)
                {
                    if (value >= this._CHIPS_FIXED_VALUE_[index])
                    {
                        value -= this._CHIPS_FIXED_VALUE_[index];
                        list.Add(this.m_ChipsMesh[index]);
                        total++;
                    }
                    else
                    {
                        index--;
                    }
                }
                meshes[j] = list.ToArray();
            }
            return total;
        }
        /// <summary>
        /// Pads the count to nine digits and adds commas after the third and sixth digits. Example:
        /// 1234 becomes 000001234 and then 000,001,234.
        /// </summary>
        internal void SetPoolCountText(long count)
        {
            if (this.m_TableChipPoolCountText != null)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(count.ToString().PadLeft(9, '0'));
                stringBuilder.Insert(3, ',');
                stringBuilder.Insert(7, ',');
                this.m_TableChipPoolCountText.text = stringBuilder.ToString();
            }
        }
        /// <summary>
        /// Same formatting as SetPoolCountText; PayPotToPlayer uses it to reset the display to
        /// zero.
        /// </summary>
        internal void ShowPoolCount(long count)
        {
            if (this.m_TableChipPoolCountText != null)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(count.ToString().PadLeft(9, '0'));
                stringBuilder.Insert(3, ',');
                stringBuilder.Insert(7, ',');
                this.m_TableChipPoolCountText.text = stringBuilder.ToString();
            }
        }
        /// <summary>
        /// Sends an empty show-last-card request, serialised with JsonUtility, as a game message
        /// tagged with the current game id and the sub-message id.
        /// </summary>
        internal void RequestShowLastCard()
        {
            string json = UnityEngine.JsonUtility.ToJson(new DominoProto.CS_SUBS_SHOW_LAST_CARD());
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, (int)DominoProto.EnMessageSubId.SUBS_SHOW_LAST_CARD, json);
        }
        /// <summary>
        /// Same request as RequestShowLastCard.
        /// </summary>
        internal void SendShowLastCard()
        {
            string json = UnityEngine.JsonUtility.ToJson(new DominoProto.CS_SUBS_SHOW_LAST_CARD());
            UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, (int)DominoProto.EnMessageSubId.SUBS_SHOW_LAST_CARD, json);
        }
        /// <summary>
        /// Lands flying chips, redraws the seat's stack at amount with no label and updates the
        /// panel's coin number.
        /// </summary>
        internal void SetPlayerStack(int chair, long amount)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.HidePlayerChips(chair);
            this._playerChips[chair].Stack.Clear();
            this._playerChips[chair].Stack.SetMarkedAmount(UIPointPlayerChip.ChipType.NONE, amount);
            this._playerInfo[chair].OnEventCoinNumber(amount);
        }
        /// <summary>
        /// Same steps as SetPlayerStack.
        /// </summary>
        internal void UpdatePlayerStack(int chair, long amount)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.HidePlayerChips(chair);
            this._playerChips[chair].Stack.Clear();
            this._playerChips[chair].Stack.SetMarkedAmount(UIPointPlayerChip.ChipType.NONE, amount);
            this._playerInfo[chair].OnEventCoinNumber(amount);
        }
        /// <summary>
        /// Lands in-flight chips on every pot and seat pile without changing any amounts; Setup
        /// must have filled both arrays.
        /// </summary>
        private void HideAllChips()
        {
            for (int i = 0; i < this._tableChips.Length; i++)
            {
                this._tableChips[i].LandFlyingChips();
            }
            for (int j = 0; j < this._playerChips.Length; j++)
            {
                this.HidePlayerChips(j);
            }
        }
        /// <summary>
        /// chair is a slot index here; callers map it first.
        /// </summary>
        private void HidePlayerChips(int chair)
        {
            this._playerChips[chair].Stack.LandFlyingChips();
            this._playerChips[chair].Bet.LandFlyingChips();
        }
        /// <summary>
        /// Accepts pot indices 0, 1 and 2 only, whatever the length of _tableChips.
        /// </summary>
        private bool IsValidPot(int index)
        {
            if (index < 0 || index >= 3)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Lands flying pot chips, then redraws the pot at amount with no label.
        /// </summary>
        internal void ShowPotChips(int index, long amount)
        {
            if (!this.IsValidPot(index))
            {
                return;
            }
            this._tableChips[index].LandFlyingChips();
            this._tableChips[index].SetMarkedAmount(UIPointPlayerChip.ChipType.NONE, amount);
        }
        /// <summary>
        /// Same steps as ShowPotChips.
        /// </summary>
        internal void SetPotChips(int index, long amount)
        {
            if (!this.IsValidPot(index))
            {
                return;
            }
            this._tableChips[index].LandFlyingChips();
            this._tableChips[index].SetMarkedAmount(UIPointPlayerChip.ChipType.NONE, amount);
        }
        /// <summary>
        /// Converts the bet state into a chip label and shows the bet pile at the raw chair.
        /// </summary>
        internal void ShowBetByState(DominoProto.eTPBetState state, int chair, long amount)
        {
            this.ShowBetChips(this.ToChipType(state), chair, amount);
        }
        /// <summary>
        /// Same as ShowBetByState.
        /// </summary>
        internal void SetBetByState(DominoProto.eTPBetState state, int chair, long amount)
        {
            this.ShowBetChips(this.ToChipType(state), chair, amount);
        }
        /// <summary>
        /// Maps the chair, lands flying chips and redraws the bet pile with a label.
        /// </summary>
        internal void ShowBetChips(UIPointPlayerChip.ChipType type, int chair, long amount)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.HidePlayerChips(chair);
            this._playerChips[chair].Bet.SetMarkedAmount(type, amount);
        }
        /// <summary>
        /// Same steps as ShowBetChips.
        /// </summary>
        internal void SetBetChips(UIPointPlayerChip.ChipType type, int chair, long amount)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.HidePlayerChips(chair);
            this._playerChips[chair].Bet.SetMarkedAmount(type, amount);
        }
        /// <summary>
        /// States not listed below fall back to BIG_BLIND; all-in, bet and raise share one label.
        /// </summary>
        private UIPointPlayerChip.ChipType ToChipType(DominoProto.eTPBetState state)
        {
            UIPointPlayerChip.ChipType result = UIPointPlayerChip.ChipType.BIG_BLIND;
            switch (state)
            {
                case DominoProto.eTPBetState.enTPBetState_BIGBLIND:
                    result = UIPointPlayerChip.ChipType.BIG_BLIND;
                    break;
                case DominoProto.eTPBetState.enTPBetState_SMALLBLIND:
                    result = UIPointPlayerChip.ChipType.MIN_BLIND;
                    break;
                case DominoProto.eTPBetState.enTPBetState_CHECK:
                    result = UIPointPlayerChip.ChipType.CHECK;
                    break;
                case DominoProto.eTPBetState.enTPBetState_CALL:
                    result = UIPointPlayerChip.ChipType.CALL;
                    break;
                case DominoProto.eTPBetState.enTPBetState_ALLIN:
                case DominoProto.eTPBetState.enTPBetState_BET:
                case DominoProto.eTPBetState.enTPBetState_RAISE:
                    result = UIPointPlayerChip.ChipType.RIASE;
                    break;
                case DominoProto.eTPBetState.enTPBetState_FOLD:
                    result = UIPointPlayerChip.ChipType.FOLD;
                    break;
            }
            return result;
        }
        /// <summary>
        /// When bet is positive, chips fly from the stack to the bet pile, and the coin number and
        /// bet amount are set only in the completion callback, which captures the already mapped
        /// chair. Otherwise the bet pile only shows the state's label with bet, and the coin number
        /// updates at once.
        /// </summary>
        internal void PlaceBet(DominoProto.eTPBetState state, int chair, long stack, long bet, bool animate)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.HidePlayerChips(chair);
            if (bet > 0)
            {
                this._playerChips[chair].Stack.FlyFromStack(stack, animate, this._playerChips[chair].Bet.GetLandingPoint(_CHIPS_HEAP_CLIP_.Length), (bool done) =>
                {
                    this._playerInfo[chair].OnEventCoinNumber(stack);
                    this._playerChips[chair].Bet.SetAmount(bet);
                });
            }
            else
            {
                this._playerChips[chair].Bet.SetMarkedAmount(this.ToChipType(state), bet);
                this._playerInfo[chair].OnEventCoinNumber(stack);
            }
        }
        /// <summary>
        /// Same steps as PlaceBet.
        /// </summary>
        internal void PlayBet(DominoProto.eTPBetState state, int chair, long stack, long bet, bool animate)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.HidePlayerChips(chair);
            if (bet > 0)
            {
                this._playerChips[chair].Stack.FlyFromStack(stack, animate, this._playerChips[chair].Bet.GetLandingPoint(_CHIPS_HEAP_CLIP_.Length), (bool done) =>
                {
                    this._playerInfo[chair].OnEventCoinNumber(stack);
                    this._playerChips[chair].Bet.SetAmount(bet);
                });
            }
            else
            {
                this._playerChips[chair].Bet.SetMarkedAmount(this.ToChipType(state), bet);
                this._playerInfo[chair].OnEventCoinNumber(stack);
            }
        }
        /// <summary>
        /// Sends every seat's bet pile flying to the pot. The collected flag is shared by all
        /// callbacks, so the pot amount is set and onComplete runs once, on the first callback that
        /// reports done. If no callback reports done, onComplete never runs.
        /// </summary>
        internal void CollectBetsToPot(int potIndex, long amount, bool animate, System.Action onComplete)
        {
            if (!this.IsValidPot(potIndex))
            {
                return;
            }
            this.HideAllChips();
            bool collected = false;
            for (int i = this._playerChips.Length - 1, j = 0; j <= i; j++)
            {
                this._playerChips[j].Bet.FlyAll(animate, this._tableChips[potIndex].GetLandingPoint(_CHIPS_HEAP_CLIP_.Length), (bool done) =>
                {
                    if (done && !collected)
                    {
                        this._tableChips[potIndex].SetAmount(amount);
                        collected = true;
                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Same steps as CollectBetsToPot.
        /// </summary>
        internal void GatherBetsToPot(int potIndex, long amount, bool animate, System.Action onComplete)
        {
            if (!this.IsValidPot(potIndex))
            {
                return;
            }
            this.HideAllChips();
            bool collected = false;
            for (int i = this._playerChips.Length - 1, j = 0; j <= i; j++)
            {
                this._playerChips[j].Bet.FlyAll(animate, this._tableChips[potIndex].GetLandingPoint(_CHIPS_HEAP_CLIP_.Length), (bool done) =>
                {
                    if (done && !collected)
                    {
                        this._tableChips[potIndex].SetAmount(amount);
                        collected = true;
                        if (onComplete != null)
                        {
                            onComplete();
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Clears bets, then flies every pot pile to the winner's stack. left counts down on every
        /// callback, whatever its done flag, and only the last one sets the stack, shows the win
        /// with its fee and resets the pool text to zero.
        /// </summary>
        internal void PayPotToPlayer(int chair, long win, long amount, long fee, bool animate)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.ClearChips();
            int left = this._tableChips.Length;
            for (int i = 0; i < this._tableChips.Length; i++)
            {
                this._tableChips[i].FlyAll(animate, this._playerChips[chair].Stack.GetLandingPoint(_CHIPS_HEAP_CLIP_.Length), (bool done) =>
                {
                    if (--left > 0)
                    {
                        return;
                    }
                    this._playerChips[chair].Stack.SetAmount(amount);
                    this._playerInfo[chair].ChangeWinMoney(amount, win, fee);
                    this.ShowPoolCount(0);
                });
            }
        }
        /// <summary>
        /// Same steps as PayPotToPlayer.
        /// </summary>
        internal void AwardPotToPlayer(int chair, long win, long amount, long fee, bool animate)
        {
            if (!this.TryMapChair(ref chair))
            {
                return;
            }
            this.ClearChips();
            int left = this._tableChips.Length;
            for (int i = 0; i < this._tableChips.Length; i++)
            {
                this._tableChips[i].FlyAll(animate, this._playerChips[chair].Stack.GetLandingPoint(_CHIPS_HEAP_CLIP_.Length), (bool done) =>
                {
                    if (--left > 0)
                    {
                        return;
                    }
                    this._playerChips[chair].Stack.SetAmount(amount);
                    this._playerInfo[chair].ChangeWinMoney(amount, win, fee);
                    this.ShowPoolCount(0);
                });
            }
        }
        private void Update()
        {
        }
        /// <summary>
        /// Rejects chairs outside 0 to capacity-1, which means every chair before Setup, while the
        /// capacity is still 0; otherwise it replaces chair with its slot from the chair map.
        /// </summary>
        private bool TryMapChair(ref int chair)
        {
            if (chair < 0 || chair >= this._tableMaxCapacity)
            {
                return false;
            }
            chair = this._chair2ItemMap[chair];
            return true;
        }
    }
}
