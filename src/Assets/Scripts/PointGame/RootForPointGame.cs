/*
 * Drives the point game's table from lobby events. Awake and each room-revert event rebuild the
 * table from LobbyManager's stored room-entry reply through InitRoom. Game messages are then
 * dispatched by sub-command: each first stores the message's logic sequence, then updates both the
 * 3D controller and the 2D seat found by GetSeat. Sit-down and leave messages also edit the stored
 * member list, so a later rebuild reflects them.
 */
using PointGame;
using UnityEngine;

// The domino point game (game "5"): the table. It lays out the room's 5 or 7 seats (the 2D seats and the 3D table's,
// the player's own chair at the bottom) and hands them and the 3D table the server's messages: who sits and leaves,
// the deal, the bets and pots, whose turn it is, the last tile, the show-down.
public class RootForPointGame : TableRoot<RootForPointGame>
{
    [SerializeField]
    private Point3DController m_Controller;
    [SerializeField]
    private UIPointPlayer[] mPlayers;
    [SerializeField]
    private Transform[] mPlayerFivePositions;
    [SerializeField]
    private Transform[] mPlayerSevenPositions;

    public string mGameID = "5";
    public int mCurSitNum;
    private int mRoomCount;
    /// <summary>
    /// The room's fixed settings, parsed from the entry reply; they are set only by InitRoom, which
    /// Awake runs, so GetChipsMinLimit reads them from then on.
    /// </summary>
    private DominoProto.FixRoomTexasInfo mRoomInfo;

    // The room is laid out as soon as the table opens: the game messages that follow the room's entry find it.
    protected override void Awake()
    {
        base.Awake();
        GlobalEventNotify.GetInstance().AddEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
        GlobalEventNotify.GetInstance().AddEventListener(LobbyManager.EVENT_ROOM_REVERT, OnRoomEnter);
        InitRoom();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removal is skipped when no notifier instance is found.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_GAME_MESSAGE, OnGameMessage);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(LobbyManager.EVENT_ROOM_REVERT, OnRoomEnter);
        }
    }

    public long GetChipsMinLimit()
    {
        return mRoomInfo.minGold;
    }

    public int GetGameRoomCount()
    {
        return mRoomCount;
    }

    public Transform GetPlayerFiveMovePosition(int pos)
    {
        return mPlayerFivePositions[pos];
    }

    public Transform GetPlayerSevenMovePosition(int pos)
    {
        return mPlayerSevenPositions[pos];
    }

    public Texture GetNewPlayerHeadIconful(string icon)
    {
        // Loads "Head/head_" plus the icon name from Resources; Resources.Load gives null when no
        // such texture exists.
        return Resources.Load<Texture>("Head/head_" + icon);
    }

    private void OnRoomEnter(int eventId, object data)
    {
        InitRoom();
    }

    // The room as entered: its seats, who sits where, and whether the player plays or watches.
    private void InitRoom()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().mEnterRes;
        // The room's settings come as a JSON string inside the entry reply and are parsed again
        // each time the room is rebuilt.
        mRoomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(room.roomInfo.fixRoomPrivate);
        mRoomCount = mRoomInfo.maxPlayer;
        int self = LobbyManager.GetInstance().GetSelfChair();
        // A negative own chair means the player only watches; the 3D table and the 2D seats get
        // the same mode.
        battleplayermode mode = self < 0 ? battleplayermode.enPlayerMode_Watch : battleplayermode.enPlayerMode_Game;
        m_Controller.Setup(mRoomCount);
        // Turns the 3D chairs so the own chair comes first: with 5 seats and own chair 2, the turn
        // is (5 - 2) % 5 = 3; a watcher gets a turn of 0.
        m_Controller.RotateChairs(self < 0 ? 0 : (mRoomCount - self) % mRoomCount);
        m_Controller.ApplyToAllPlayers(mode);
        foreach (UIPointPlayer seat in mPlayers)
        {
            seat.SetMode(mode, true);
            // Every 2D seat is reset, including ones not used at this table size, before the
            // members are placed.
            seat.SetUIPosition(-1, mRoomCount);
        }
        // Each chair is first set empty on both layers before the stored members are placed again.
        for (int chair = 0; chair < mRoomCount; chair++)
        {
            m_Controller.ClearSeat(chair);
            GetSeat(chair).SetUserInfo(null, chair, room.roomid);
        }
        // Only members in the stored list are placed, which is why the sit-down and leave handlers
        // edit that list.
        foreach (ClientProto.RoomMember member in room.memberlist)
        {
            SetMember(member);
        }
    }

    // The 2D seat of a server chair: the seats in use at this table's size, counted from the own chair.
    private UIPointPlayer GetSeat(int chair)
    {
        int self = LobbyManager.GetInstance().GetSelfChair();
        // The chair's distance from the own chair, or from chair 0 when watching: with 7 seats and
        // own chair 5, chair 1 gives (1 - 5 + 7) % 7 = 3.
        int index = (chair - System.Math.Max(self, 0) + mRoomCount) % mRoomCount;
        for (int slot = 0; slot < mPlayers.Length; slot++)
        {
            // Only slots open at this size count, and index is lowered only on those, since &&
            // stops before index-- otherwise; distance 3 gets the fourth open slot, and null comes
            // back if the open slots run out.
            if (UIGame4Root.mSetOpenSet[mRoomCount, slot] == 1 && index-- == 0)
            {
                return mPlayers[slot];
            }
        }
        return null;
    }

    private void SetMember(ClientProto.RoomMember member)
    {
        m_Controller.ApplyMember(member);
        GetSeat(member.chair).SetUserInfo(member, member.chair, LobbyManager.GetInstance().mEnterRes.roomid);
    }

    private void OnGameMessage(int eventId, object data)
    {
        DominoProto.MessageDetail msg = data as DominoProto.MessageDetail;
        if (msg == null)
        {
            return;
        }
        switch ((DominoProto.EnMessageSubId)msg.SubCmd)
        {
            case DominoProto.EnMessageSubId.SUBS_SITDOWN:
                // Each message stores its logic sequence before it is applied.
                mLogicSeq = msg.sitDown.logicSeq;
                OnSitDown(msg.sitDown.member);
                break;
            case DominoProto.EnMessageSubId.SUBS_LEAVE:
                mLogicSeq = msg.leave.logicSeq;
                // The leaver comes off the stored member list, so a later InitRoom does not seat
                // them again; betJetton goes to both layers.
                LobbyManager.GetInstance().mEnterRes.memberlist = System.Array.FindAll(LobbyManager.GetInstance().mEnterRes.memberlist, m => m.chair != msg.leave.chair);
                m_Controller.PlayerLeave(msg.leave.chair, msg.leave.betJetton);
                GetSeat(msg.leave.chair).SetPlayerExit(msg.leave.betJetton);
                break;
            case DominoProto.EnMessageSubId.SUBS_GAME_START:
                mLogicSeq = msg.gameStart.logicSeq;
                OnGameStart(msg.gameStart);
                break;
            case DominoProto.EnMessageSubId.SUBS_SEND_BET:
                mLogicSeq = msg.sendBet.logicSeq;
                OnBet(msg.sendBet, true);
                SetTurn(msg.sendBet.turn);
                break;
            case DominoProto.EnMessageSubId.SUBS_POT:
                mLogicSeq = msg.pot.logicSeq;
                OnPot(msg.pot.pots);
                break;
            case DominoProto.EnMessageSubId.SUBS_LAST_CARD:
                mLogicSeq = msg.lastCard.logicSeq;
                // The last tile is tile index 3, one to each listed chair; the deck then loses one
                // tile per chair.
                m_Controller.DealCards((int[])msg.lastCard.chairs.Clone(), null, 3, 1, 0, true);
                m_Controller.TakeDeckCards(msg.lastCard.chairs.Length);
                SetTurn(msg.lastCard.turn);
                break;
            case DominoProto.EnMessageSubId.SUBS_SHOW_LAST_CARD:
                mLogicSeq = msg.showLastCard.logicSeq;
                // A shown last tile goes to the 3D controller only.
                m_Controller.SetPlayerCard(msg.showLastCard.chair, msg.showLastCard.card, true);
                break;
            case DominoProto.EnMessageSubId.SUBS_COMP_CARDS_RES:
                mLogicSeq = msg.compCards.logicSeq;
                OnShowDown(msg.compCards);
                break;
        }
    }

    // A member sits; when it is the player, the table turns so that the player's chair is at the bottom.
    private void OnSitDown(ClientProto.RoomMember member)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().mEnterRes;
        // Any entry for the same chair or the same member is dropped before the member is
        // appended, so the member appears once.
        room.memberlist = System.Array.FindAll(room.memberlist, m => m.chair != member.chair && m.id != member.id);
        System.Array.Resize(ref room.memberlist, room.memberlist.Length + 1);
        room.memberlist[room.memberlist.Length - 1] = member;
        // The player's own sit-down changes the own chair, so the whole room is rebuilt and turned
        // rather than one seat being set.
        if (member.id == LoginManager.GetInstance().GetAccountBaseInfo().id)
        {
            InitRoom();
            return;
        }
        SetMember(member);
    }

    private void OnGameStart(DominoProto.SC_SUBS_GAME_START start)
    {
        m_Controller.ResetTable();
        m_Controller.ShowPoolCount(0);
        // The deck gets four tiles per seat of the room, counted by room size rather than by the
        // chairs dealt; the three dealt to each chair (tiles 0 to 2) then leave it.
        m_Controller.AddDeckCards(mRoomCount * 4);
        m_Controller.SetDealer(start.dealer, true);
        m_Controller.DealCards((int[])start.chairs.Clone(), start.handCards, 0, 3, 0, true);
        m_Controller.TakeDeckCards(start.chairs.Length * 3);
        foreach (int chair in start.chairs)
        {
            GetSeat(chair).ResetBet();
            GetSeat(chair).SetUIPosition(-1, mRoomCount);
            GetSeat(chair).SendCard1();
        }
        // The blinds are placed without animation, after the seats' bets were reset above.
        foreach (DominoProto.SC_SUBS_SEND_BET blind in start.blinds)
        {
            OnBet(blind, false);
        }
        SetTurn(start.turn);
    }

    private void OnBet(DominoProto.SC_SUBS_SEND_BET bet, bool animate)
    {
        m_Controller.ClearPlayerState(bet.chair);
        m_Controller.PlaceBet(bet.betState, bet.chair, bet.totalJetton, bet.betJetton, animate);
        UIPointPlayer seat = GetSeat(bet.chair);
        seat.SetChipAmount(bet.totalJetton);
        seat.ResetBet();
        seat.SetPlayerBet(bet.betState, bet.betJetton);
        // A fold also sends the chair's tiles back and marks the 2D seat folded.
        if (bet.betState == DominoProto.eTPBetState.enTPBetState_FOLD)
        {
            m_Controller.ReturnPlayerCards(bet.chair, animate);
            seat.SetFold();
            seat.BackCard1();
        }
    }

    private void SetTurn(DominoProto.TurnInfo turn)
    {
        // A null turn or a negative chair leaves the turn display as it is.
        if (turn != null && turn.chair >= 0)
        {
            m_Controller.UpdatePlayerInfo(turn.chair, turn.leftTime, turn.totalTime);
        }
    }

    // The round's bets go to the first pot and each later pot shows its heap; the table shows their total.
    private void OnPot(long[] pots)
    {
        long total = 0;
        // E.g. with pots 300 and 120, the bets are gathered into pot 0 with 300, pot 1 shows a
        // heap of 120, and the table shows 420.
        for (int i = 0; i < pots.Length; i++)
        {
            if (i == 0)
            {
                m_Controller.CollectBetsToPot(i, pots[i], true, null);
            }
            else
            {
                m_Controller.ShowPotChips(i, pots[i]);
            }
            total += pots[i];
        }
        m_Controller.ShowPoolCount(total);
        // Each 2D seat is cleaned up once the bets are in the pots.
        foreach (UIPointPlayer seat in mPlayers)
        {
            seat.OnPlayerCleanUp();
        }
    }

    // The tiles of the players still in the hand turn face up and the pots go to their winners.
    private void OnShowDown(DominoProto.SC_SUBS_COMP_CARDS_RES res)
    {
        // Every chair's state is cleared first, including empty chairs, before the hands turn up.
        for (int chair = 0; chair < mRoomCount; chair++)
        {
            m_Controller.ClearPlayerState(chair);
        }
        foreach (DominoProto.CmpPlayer player in res.players)
        {
            m_Controller.RevealHandCards(player.iChairId, player.handCards);
            GetSeat(player.iChairId).UpdateGameResult(player, player.handCards);
        }
        // Each winner's line pays winJetton and sets the seat's chips to totalJetton; feeJetton
        // goes to the 3D controller only.
        foreach (DominoProto.PotCmpRes winner in res.winners)
        {
            m_Controller.PayPotToPlayer(winner.iChairId, winner.winJetton, winner.totalJetton, winner.feeJetton, true);
            GetSeat(winner.iChairId).SetChipAmount(winner.totalJetton);
            GetSeat(winner.iChairId).SetPotCompareResult(winner);
        }
    }
}
