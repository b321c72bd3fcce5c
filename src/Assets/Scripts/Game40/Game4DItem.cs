using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

// A row of a number play (4D/3D/2D, the quick bet, …): its number is typed in number mode, its amount in bet mode,
// each on its button; the number gives the row its bet type, odds and discount (GameIDManager.SetBetType).
public class Game4DItem : MonoBehaviour
{
    [SerializeField]
    private Text numsTit;

    [SerializeField]
    private Button numsBtn;

    [SerializeField]
    private Text txtOdds;

    [SerializeField]
    private Text txtDiscount;

    [SerializeField]
    private Text txtSubtotal;

    [SerializeField]
    private Button payBet;

    [HideInInspector]
    public int curItemId;

    private string curNum = string.Empty;

    private string curBet = string.Empty;

    // The button that the keypad types into.
    private Button chosen;

    private int roomType;

    private int betType;

    private float curDisNum;

    private int multiple;

    private void OnEnable()
    {
        numsBtn.onClick.AddListener(ClickNum);
        payBet.onClick.AddListener(ClickBet);
    }

    private void OnDisable()
    {
        numsBtn.onClick.RemoveListener(ClickNum);
        payBet.onClick.RemoveListener(ClickBet);
    }

    private void ClickNum()
    {
        Choose(UIGame40Root.Btn.num);
    }

    private void ClickBet()
    {
        Choose(UIGame40Root.Btn.bet);
    }

    // The keypad types this row's number or amount.
    public void Choose(UIGame40Root.Btn btn)
    {
        UIGame40Root.GetInstance().btnData = btn;
        UIGame40Root.GetInstance().InitBtnInput();
        UIGame40Root.GetInstance().SetAllChildObjDark();
        UIGame40Root.GetInstance().SetBetItemId(curItemId);
        chosen = btn == UIGame40Root.Btn.num ? numsBtn : payBet;
        Refresh();
    }

    public void SetInitItemInfo(int itemId)
    {
        curItemId = itemId;
        numsTit.text = curItemId + 1 + ".";
    }

    public void SetMultiple(int value)
    {
        multiple = value;
    }

    public void GameResetItem()
    {
        curNum = string.Empty;
        curBet = string.Empty;
        chosen = null;
        SetBetType(null, 0, 0);
    }

    public void ClearAllCheck()
    {
        chosen = null;
        Refresh();
    }

    public string GetNum()
    {
        return curNum;
    }

    public void SetNum(string num)
    {
        curNum = num;
        Refresh();
    }

    // A key in number mode: a digit (up to digits of them), or -1, the last one off.
    public void ClickNums(int num, int digits)
    {
        if (num == -1)
        {
            if (curNum != string.Empty)
            {
                curNum = curNum.Substring(0, curNum.Length - 1);
            }
        }
        else if (curNum.Length < digits)
        {
            curNum += num;
        }
        Refresh();
    }

    // A key in bet mode, as the other rows take their amounts: no leading zero, at most betCount digits.
    public void ClickBets(int num)
    {
        if (num == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if ((curBet != string.Empty || num != 0) && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += num;
        }
        Refresh();
    }

    // The quick bet's + key: one unit more.
    public void AddBet()
    {
        string bet = (GetCurBetMult() / multiple + 1).ToString();
        if (bet.Length <= UIGame40Root.GetInstance().betCount)
        {
            curBet = bet;
        }
        Refresh();
    }

    // The bet type of the row's number (0: none) from the play's room, and what one unit of an amount wins on it.
    public void SetBetType(RoomList room, int type, int prize)
    {
        roomType = room != null ? room.roomType : 0;
        curDisNum = room != null ? room.disc.disc_normal : 0;
        betType = type;
        WriteAllCoinData.WriteCoinData(txtOdds, prize);
        txtOdds.enabled = type != 0;
        txtOdds.transform.Find("Texth").gameObject.SetActive(type == 0);
        Refresh();
    }

    public long GetCurBetMult()
    {
        return curBet == string.Empty ? 0 : long.Parse(curBet) * multiple;
    }

    public long GetPayNums()
    {
        return GetCurBetMult() - (long)(GetCurBetMult() * (curDisNum / 10000f));
    }

    // A bet: a number with its bet type, and an amount.
    public bool CanBet()
    {
        return betType != 0 && curBet != string.Empty;
    }

    public oneBet GetBetData()
    {
        oneBet bet = new oneBet();
        bet.countryType = UIGame40Root.GetInstance().curCountryId;
        bet.roomType = roomType;
        bet.betType = betType;
        bet.betNumber = curNum;
        bet.betJetton = GetCurBetMult();
        return bet;
    }

    private void Refresh()
    {
        Show(numsBtn, curNum);
        Show(payBet, curBet);
        bool bet = CanBet();
        txtSubtotal.text = GameHelper.GetMoneyStr(GetPayNums());
        txtDiscount.text = GameHelper.GetMoneyStr(GetCurBetMult() - GetPayNums());
        txtSubtotal.enabled = bet;
        txtDiscount.enabled = bet;
        txtSubtotal.transform.Find("Texth").GetComponent<Text>().enabled = !bet;
        txtDiscount.transform.Find("Texth").GetComponent<Text>().enabled = !bet;
    }

    private void Show(Button button, string value)
    {
        button.transform.Find("ImageBg").gameObject.SetActive(button == chosen);
        button.transform.Find("TextS").gameObject.SetActive(button == chosen && value == string.Empty);
        button.transform.Find("Texth").gameObject.SetActive(button != chosen && value == string.Empty);
        button.transform.Find("TextNum").gameObject.SetActive(value != string.Empty);
        button.transform.Find("TextNum").GetComponent<Text>().text = value;
    }
}
