/*
 * Runs the Big2 table on the client. Awake builds four seats and a hand from Resources, wires the
 * buttons, and registers handlers for sit-down and the game's deal, turn, play, pass, settle and
 * chat messages, which OnDestroy removes again. Start then seats the enter reply's members and
 * applies any hand in progress. Each game handler parses privatedata and updates the seats, the
 * hand view and the moves list. mLastType, mLastCards and mMustCard hold what must be beaten; a
 * deal or a new round clears them, and they feed the Play check and Hint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Big2Proto;
using ClientProto;
using Game14;
using UnityEngine;
using UnityEngine.UI;

// Game14, Big2: the table. It creates the four seats and the hand (the card manager), hands them the server's
// messages, and holds the Play, Pass, Hint, Group/Ungroup and Sort buttons, the chat and the moves list.
public class UIGame14Root : TableRoot<UIGame14Root>
{
    /// <summary>
    /// Must equal the gameid the dispatcher looks up, and the "14" the chat page sends under.
    /// </summary>
    private const string GAME_ID = "14";
    private const int SEAT_COUNT = 4;
    // server code = suit block * 16 + rank; the hand's code = suit * 100 + rank (suit 1 lowest): the blocks by suit
    private static readonly int[] SUIT_BLOCK = { 0, 0, 32, 16, 48 };

    public Sprite[] SitNum;
    public Sprite[] Arrows;
    public Sprite[] mEmotionSprites;
    [HideInInspector]
    public int mCurSitNum = -1;
    [NonSerialized]
    public SelectManager cardManager;

    [SerializeField]
    private Transform[] mPositions;
    [SerializeField]
    private Transform[] mPositionsS;
    [SerializeField]
    private Sprite[] mCardSprites;
    [SerializeField]
    private Transform mHandParent;
    [SerializeField]
    private GameObject mActions;
    [SerializeField]
    private Button mPlayButton;
    [SerializeField]
    private Button mPassButton;
    [SerializeField]
    private Button mHintButton;
    [SerializeField]
    private Button mSortButton;
    [SerializeField]
    private Button mChatButton;
    [SerializeField]
    private Transform mMoveContent;
    [SerializeField]
    private UIBig2GameMoveItem mMoveItem;

    /// <summary>
    /// Both are indexed by chair, and an empty chair has no member.
    /// </summary>
    private readonly UIGame14Player[] mPlayers = new UIGame14Player[SEAT_COUNT];
    private readonly RoomMember[] mMembers = new RoomMember[SEAT_COUNT];
    private CardDataManager mCards;
    private Big2CardType mLastType = Big2CardType.zero;
    private List<int> mLastCards = new List<int>();
    /// <summary>
    /// The card the next play must hold, as a hand code; 0 means none.
    /// </summary>
    private int mMustCard;
    /// <summary>
    /// Numbers the moves list, starting at 0.
    /// </summary>
    private int mMoveCount;

    protected override void Awake()
    {
        base.Awake();
        SoundManager.GetInstance().LoadSounds(PrefsKey.SoundGroup.Game, typeof(Big2Sound));
        GameObject seat = Resources.Load<GameObject>("Game14/UIGame14Player");
        for (int i = 0; i < SEAT_COUNT; i++)
        {
            mPlayers[i] = Instantiate(seat, mPositions[i]).GetComponent<UIGame14Player>();
            mPlayers[i].name = "Seat" + i;
        }
        // Built here so a hand exists before Start and before the first handler runs.
        NewHand();
        mPlayButton.onClick.AddListener(OnClickPlay);
        mPassButton.onClick.AddListener(OnClickPass);
        mHintButton.onClick.AddListener(OnClickHint);
        mSortButton.onClick.AddListener(OnClickSort);
        mChatButton.onClick.AddListener(delegate { UIManager.ShowUI("UIGame14ChatPage", false); });
        // Sit-down is a plain command; the rest are keyed by game id and sub-command.
        NetManager.AddCmdCallback(MessageCmd.CMD_ROOM_SITDOWN, OnSitDown);
        NetManager.AddCmdCallback(GAME_ID, SUBCMD.DEAL, OnDeal);
        NetManager.AddCmdCallback(GAME_ID, SUBCMD.TURN, OnTurn);
        NetManager.AddCmdCallback(GAME_ID, SUBCMD.PLAY, OnPlay);
        NetManager.AddCmdCallback(GAME_ID, SUBCMD.PASS, OnPass);
        NetManager.AddCmdCallback(GAME_ID, SUBCMD.SETTLE, OnSettle);
        NetManager.AddCmdCallback(GAME_ID, SUBCMD.CHAT, OnChat);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Mirrors the registrations in Awake one for one.
        NetManager.RemoveCmdCallback(MessageCmd.CMD_ROOM_SITDOWN, OnSitDown);
        NetManager.RemoveCmdCallback(GAME_ID, SUBCMD.DEAL, OnDeal);
        NetManager.RemoveCmdCallback(GAME_ID, SUBCMD.TURN, OnTurn);
        NetManager.RemoveCmdCallback(GAME_ID, SUBCMD.PLAY, OnPlay);
        NetManager.RemoveCmdCallback(GAME_ID, SUBCMD.PASS, OnPass);
        NetManager.RemoveCmdCallback(GAME_ID, SUBCMD.SETTLE, OnSettle);
        NetManager.RemoveCmdCallback(GAME_ID, SUBCMD.CHAT, OnChat);
    }

    // The room as the enter reply gives it: the seated players and the hand in progress.
    private void Start()
    {
        SC_CMD_ROOM_ENTER_body enter = LobbyManager.GetInstance().mEnterRes;
        for (int i = 0; i < SEAT_COUNT; i++)
        {
            // Seat view i shows chair i, and every seat starts as watching until someone sits.
            mPlayers[i].SetSitPosition(i, i);
            mPlayers[i].SetPlayerState(true);
            mPlayers[i].SetMyState(PlayerMode.enPlayerMode_Watch);
        }
        // A missing member list counts as empty.
        foreach (RoomMember member in enter.memberlist ?? new RoomMember[0])
        {
            SitDown(member.chair, member);
        }
        FixRoomBig2Info info = JsonUtility.FromJson<FixRoomBig2Info>(enter.roomInfo.fixRoomPrivate);
        // No gameStatus means no hand is in progress.
        if (info.gameStatus != null)
        {
            SetClientGameState(LoginManager.GetInstance().GetAccountBaseInfo(), info.gameStatus);
        }
    }

    public Transform GetPostion(int index)
    {
        return mPositions[index];
    }

    public Transform GetPostionS(int index)
    {
        return mPositionsS[index];
    }

    public Sprite GetCardSprite(int serverCode)
    {
        // Sprites are laid out by server code, which OnPlay also uses to name played cards.
        return mCardSprites[serverCode];
    }

    // The cards landed on the table.
    public void PlayOutCardSound()
    {
        SoundManager.GetInstance().PlaySoundByKey(Big2Sound.BigTwo_OutCard);
    }

    // Rolls the coin text from one amount to another.
    public void ShowChangeNumberEffect(long coin, Text text, bool isAdd, bool isShort, Action callback, long from, bool isMy, float time)
    {
        StartCoroutine(RollNumber(coin, text, callback, from, time));
    }

    private IEnumerator RollNumber(long coin, Text text, Action callback, long from, float time)
    {
        // From 100 to 600 over 1 s, it shows 350 at t = 0.5. The last line sets the exact amount,
        // and a time of 0 or less skips straight to it.
        for (float t = 0f; t < time; t += Time.deltaTime)
        {
            text.text = GameHelper.GetMoneyStr(from + (long)((coin - from) * (t / time)));
            yield return null;
        }
        text.text = GameHelper.GetMoneyStr(coin);
        if (callback != null)
        {
            callback();
        }
    }

    // The seats as a snapshot of the hand in progress shows them: its players play, the others wait.
    public void SetClientGameState(AccountBaseInfo account, SC_SUBS_GAME_STATUS status)
    {
        foreach (ChairStatus chair in status.chairs ?? new ChairStatus[0])
        {
            mPlayers[chair.chair].SetGameOverState(!chair.isPlaying);
            mPlayers[chair.chair].UpdateStateFromSvr(chair);
        }
    }

    private void SitDown(int chair, RoomMember member)
    {
        mMembers[chair] = member;
        mPlayers[chair].SetInitPlayer(member, true);
        // Seating the local account records its chair and switches every seat to game mode.
        if (member.id == LoginManager.GetInstance().GetAccountBaseInfo().id)
        {
            mCurSitNum = chair;
            foreach (UIGame14Player player in mPlayers)
            {
                player.SetMyState(PlayerMode.enPlayerMode_Game);
            }
        }
    }

    private void OnSitDown(NetMessage msg)
    {
        SC_CMD_ROOM_SITDOWN_body body = msg.Parse<SC_CMD_ROOM_SITDOWN>().body;
        if (!body.result)
        {
            // A refused seat shows the server's message and changes nothing.
            GameManager.ShowMessageTipsWithErrorCode(body.errmsg, GameManager.enTipsType.enType_Tip, string.Empty);
            return;
        }
        SitDown(body.chair, body.member);
    }

    private static T Body<T>(NetMessage msg)
    {
        // Two parses: the outer game message, then its privatedata string as T.
        return JsonUtility.FromJson<T>(msg.Parse<SC_CMD_GAME_MESSAGE>().body.privatedata);
    }

    // A fresh hand of cards: the card manager's view, with its touch selection.
    private void NewHand()
    {
        if (mCards != null)
        {
            // Destroy waits for the frame's end while the new hand is made at once. cardManager is
            // refreshed because the old one goes with the old object.
            Destroy(mCards.gameObject);
        }
        mCards = Instantiate(Resources.Load<GameObject>("Game14/CardDataManager"), mHandParent).GetComponent<CardDataManager>();
        mCards.name = "CardDataManager";
        cardManager = mCards.GetComponent<SelectManager>();
        foreach (Transform group in mCards.transform.Find("GroupCard"))
        {
            // Each listener passes its own group object to OnClickGroup.
            GameObject slot = group.gameObject;
            group.GetComponent<Button>().onClick.AddListener(delegate { OnClickGroup(slot); });
        }
    }

    private void OnDeal(NetMessage msg)
    {
        SC_SUBS_DEAL deal = Body<SC_SUBS_DEAL>(msg);
        NewHand();
        mCards.SetHandCards(new List<int>(deal.cards));
        mCards.SortHand();
        // A new deal leaves nothing to beat, so the first play is a free lead.
        mLastType = Big2CardType.zero;
        mLastCards.Clear();
        for (int i = 0; i < SEAT_COUNT; i++)
        {
            if (mMembers[i] != null)
            {
                mPlayers[i].ResetGameState();
                mPlayers[i].SetGameOverState(false);
                mPlayers[i].ShowMyData(true);
                // Every seated player starts with the local hand's count, e.g. 13.
                mPlayers[i].SetCardNum(deal.cards.Length);
            }
        }
        // Moves read "icon/text", and a deal puts "*" in the icon place.
        AddMove("*/" + LocManager.GetInstance().GetText(LocKey.KEY_GAME14_NEW_HAND));
    }

    private void OnTurn(NetMessage msg)
    {
        SC_SUBS_TURN turn = Body<SC_SUBS_TURN>(msg);
        if (turn.newRound)
        {
            mLastType = Big2CardType.zero;
            mLastCards.Clear();
        }
        // The server's must-card is turned into a hand code, and 0 leaves no requirement.
        mMustCard = turn.mustCard > 0 ? mCards.ConvertServerCard(turn.mustCard) : 0;
        foreach (UIGame14Player player in mPlayers)
        {
            player.SetArrowActive(false);
        }
        mPlayers[turn.chair].ShowTurnTimer(true, turn.time, turn.time);
        // The buttons show only on the local player's turn.
        mActions.SetActive(turn.chair == mCurSitNum);
    }

    private void OnPlay(NetMessage msg)
    {
        SC_SUBS_PLAY play = Body<SC_SUBS_PLAY>(msg);
        mPlayers[play.chair].ShowTurnTimer(false);
        mPlayers[play.chair].RefreshOthersHandPoker(play.cards, play.leftCount);
        if (play.chair == mCurSitNum)
        {
            // The local hand drops the cards the server confirms, given in server codes.
            mCards.RemovePlayedCards(play.cards);
            mActions.SetActive(false);
        }
        // The server's cardType is taken as Big2CardType, so its numbering must follow the enum's
        // order, from 0 zero to 8 SFlush.
        mLastType = (Big2CardType)play.cardType;
        mLastCards = new List<int>(play.cards);
        string cards = string.Empty;
        foreach (int card in play.cards)
        {
            cards += " " + mCardSprites[card].name;
        }
        AddMove(mMembers[play.chair].icon + "/" + mMembers[play.chair].name + ":" + cards);
    }

    private void OnPass(NetMessage msg)
    {
        SC_SUBS_PASS pass = Body<SC_SUBS_PASS>(msg);
        mPlayers[pass.chair].ShowTurnTimer(false);
        mPlayers[pass.chair].SetPass(true);
        if (pass.chair == mCurSitNum)
        {
            mActions.SetActive(false);
        }
        AddMove(mMembers[pass.chair].icon + "/" + mMembers[pass.chair].name + ": " + LocManager.GetInstance().GetText(LocKey.KEY_GAME14_PASS));
    }

    private void OnSettle(NetMessage msg)
    {
        mActions.SetActive(false);
        foreach (SettleInfo result in Body<SC_SUBS_SETTLE>(msg).results)
        {
            mPlayers[result.chair].SetArrowActive(false);
            mPlayers[result.chair].SetPlayerMoney((int)result.winCoin, (int)result.coin);
            // jetton is updated so the member's coins match the result of the hand.
            mMembers[result.chair].jetton = result.coin;
        }
    }

    private void OnChat(NetMessage msg)
    {
        SC_SUBS_CHAT chat = Body<SC_SUBS_CHAT>(msg);
        mPlayers[chat.chair].ShowChat(chat.isEmo, chat.key, mEmotionSprites);
    }

    private void AddMove(string line)
    {
        UIBig2GameMoveItem item = Instantiate(mMoveItem, mMoveContent);
        item.gameObject.SetActive(true);
        // Post-increment, so the first move gets 0.
        item.SetMove(line, mMoveCount++);
    }

    // The cards that a tap or a slide raised or lowered join or leave the selection.
    public void OnCardsPicked(List<Transform> cards)
    {
        if (cards.Count == 0)
        {
            return;
        }
        // Starts from the current selection and toggles each picked card: card "5" is index 4,
        // removed if selected and added otherwise.
        List<int> selection = new List<int>(mCards.cardIndex);
        foreach (Transform card in cards)
        {
            mCards.ToggleNormalCard(card.gameObject);
            int index = int.Parse(card.name) - 1;
            if (!selection.Remove(index))
            {
                selection.Add(index);
            }
        }
        // Any raised group is lowered before the new selection applies.
        mCards.LowerSelectedGroup();
        mCards.SelectCards(selection);
    }

    // A group of cards beside the hand was clicked: it is raised and selected, or lowered.
    public void OnClickGroup(GameObject group)
    {
        // Cards raised by hand go down before the group toggles; the group's name is its number.
        mCards.ResetAllCardPositions();
        mCards.ToggleGroupCard(group);
        mCards.SelectGroup(int.Parse(group.name));
    }

    private void OnClickPlay()
    {
        List<int> cards = mCards.GetSelectedCards();
        // null means nothing is selected; the copy keeps what is sent apart from the manager's own
        // list.
        if (cards != null)
        {
            cards = new List<int>(cards);
            // Sets isOutOfLastCard, which the next check reads, so the order matters.
            mCards.CheckCanPlay(mLastType, mLastCards, mMustCard);
        }
        if (cards == null || !mCards.isOutOfLastCard)
        {
            UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage(LocManager.GetInstance().GetText(LocKey.KEY_GAME14_CANNOT_PLAY), 1f);
            return;
        }
        CS_SUBS_PLAY play = new CS_SUBS_PLAY();
        // Back to server codes through SUIT_BLOCK.
        play.cards = cards.ConvertAll(card => card % 100 + SUIT_BLOCK[card / 100]).ToArray();
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, GAME_ID, SUBCMD.PLAY, JsonUtility.ToJson(play));
    }

    private void OnClickPass()
    {
        // A pass carries an empty body.
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, GAME_ID, SUBCMD.PASS, "{}");
    }

    // Each press raises the next play that beats the table's (any single card on a free lead).
    private void OnClickHint()
    {
        mCards.ClearSelection();
        // On a free lead singles are hinted, and the last type also goes in unchanged as the third
        // argument.
        mCards.PromptCards(mLastType == Big2CardType.zero ? Big2CardType.single : mLastType, mLastCards, mLastType);
    }

    private void OnClickSort()
    {
        // Raised cards go down before sorting.
        mCards.ResetAllCardPositions();
        mCards.SortHand();
    }
}
