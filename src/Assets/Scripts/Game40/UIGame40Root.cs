using UnityEngine;
using UnityEngine.UI;

// Game40, the lottery: the table. The bet rows read here the play shown, its draw and the keypad's mode, and tell it
// the row that the keypad's amounts go to.
public class UIGame40Root : TableRoot<UIGame40Root>
{
    public enum Btn
    {
        num,
        bet
    }

    [HideInInspector]
    public Btn btnData;

    [HideInInspector]
    public int curCountryId;

    [HideInInspector]
    public int curGameId;

    [HideInInspector]
    public int special4D;

    // The row of the play shown that the keypad's amounts go to.
    [HideInInspector]
    public int betItemId = -1;

    // The most digits of an amount.
    public int betCount = 5;

    public Sprite[] shioName;

    [SerializeField]
    private Text mTotalText;

    // The table's game steps are counted by its V root: the heartbeat reports its sequence.
    public new int GetLogicSeq()
    {
        // Without a V root, its own mLogicSeq is reported.
        return UIGame40RootV.Instance() != null ? UIGame40RootV.Instance().GetLogicSeq() : mLogicSeq;
    }

    // An amount is typed: the keypad comes up.
    public void InitBtnInput()
    {
        UIGame40RootV.Instance().ClickKeysEvents();
    }

    // No row shows as chosen.
    public void SetAllChildObjDark()
    {
        // Only active rows are found here, so rows of hidden panels keep their look.
        foreach (Game9Item item in GetComponentsInChildren<Game9Item>())
        {
            item.clearData();
        }
        foreach (Game6Item item in GetComponentsInChildren<Game6Item>())
        {
            item.ClearAllCheck();
        }
        foreach (Game4DItem item in GetComponentsInChildren<Game4DItem>())
        {
            item.ClearAllCheck();
        }
    }

    public void SetBetItemId(int itemId)
    {
        betItemId = itemId;
    }

    // The total that the bets of the rows shown cost, their discount taken off.
    public void CheckData()
    {
        long total = 0;
        // The same tests that SubmitBet uses to pick rows, so the total covers the bets that would
        // be sent. Only active rows count.
        foreach (Game9Item item in GetComponentsInChildren<Game9Item>())
        {
            if (item.getGold() > 0 && item.getNumType() != 0)
            {
                // The discount is already taken off: 20000 at 500 adds 19000.
                total += item.getGoldAfterDiscount();
            }
        }
        foreach (Game6Item item in GetComponentsInChildren<Game6Item>())
        {
            if (item.GetCurBetMult() > 0)
            {
                total += item.GetPayNums();
            }
        }
        foreach (Game4DItem item in GetComponentsInChildren<Game4DItem>())
        {
            if (item.CanBet())
            {
                total += item.GetPayNums();
            }
        }
        mTotalText.text = GameHelper.GetMoneyStr(total);
    }
}
