/*
 * Drives one bet row in a lottery screen: a dropdown picks a bet type, digits typed through the
 * shared keypad build a stake string, and the row shows its subtotal and discount. InitTypes fills
 * the dropdown from the bet-type table, and Update polls the dropdown each frame to turn the
 * selection into numType. OnButtonInput grows the stake and recomputes the labels. UIGame40Root is
 * the shared hub: clicking the row makes it the keypad target, and the getters and getBetData
 * report the stake back to it. ResetAllData returns the row to its blank state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Game9Item : MonoBehaviour
{
    [SerializeField]
    private Text txtOdds;

    [SerializeField]
    private Text txtDiscount;

    [SerializeField]
    private Text txtSubtotal;

    [SerializeField]
    private Button payBet;


    /// <summary>
    /// Stake as typed digits. An empty string means no bet, and several methods branch on that.
    /// </summary>
    private string curBet = string.Empty;

    private int targetLuckNum = 9;

    [SerializeField]
    private Dropdown type;

    [HideInInspector]
    public int curItemId;

    private LotteryProto.roomDisc discT = new LotteryProto.roomDisc();

    public Game9Item.WriteOddsHandler writeOdds;

    private int curLuckNum;

    private int numType;

    private float curDisNum;

    private int recordValue;

    /// <summary>
    /// Scale applied to the typed stake everywhere gold is computed. It is set by InitTypes.
    /// </summary>
    private int multiple;

    /// <summary>
    /// Bet-type ids in dropdown order. Entry i belongs to dropdown option i + 1.
    /// </summary>
    private List<int> shioBetTypes = new List<int>();

    /// <summary>
    /// Blinks the TextS prompt on a 1.4 second cycle and restarts itself by name.
    /// StopCoroutine("LoopFlash") is therefore enough to end the blinking.
    /// </summary>
    private IEnumerator LoopFlash()
    {
        this.payBet.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        this.payBet.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        base.StartCoroutine("LoopFlash");
    }

    public void ShowOdds(bool showTimes)
    {
        this.txtOdds.transform.Find("Texth").gameObject.SetActive(!showTimes);
        this.txtOdds.enabled = showTimes;
    }

    public void SetOdds(int odds)
    {
        WriteAllCoinData.WriteCoinData(this.txtOdds, odds);
        this.txtOdds.transform.Find("Texth").gameObject.SetActive(false);
        this.txtOdds.enabled = true;
    }

    private void OnEnable()
    {
        this.payBet.onClick.AddListener(this.OnClickButton);
    }

    private void OnDisable()
    {
        this.payBet.onClick.RemoveListener(this.OnClickButton);
    }

    /// <summary>
    /// Option 0 is never written, because option is incremented before use, so it stays as the
    /// no-type entry. Each value, minus 501, indexes shioName, and that index offset by 43 selects
    /// its LocKey.
    /// </summary>
    public void InitTypes(int multiple, SortedDictionary<int, int> betTypes)
    {
        this.multiple = multiple;
        int option = 0;
        using (SortedDictionary<int, int>.ValueCollection.Enumerator enumerator = betTypes.Values.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                int betType = enumerator.Current;
                int shio = betType - 501;
                option++;
                this.type.options[option].text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)(shio + 43));
                this.type.options[option].image = UIGame40Root.GetInstance().shioName[shio];
                this.shioBetTypes.Add(betType);
            }
        }
    }

    /// <summary>
    /// Makes this row the keypad's bet target, dims the other rows and highlights this one. The
    /// number is shown if a stake exists, otherwise the prompt starts blinking.
    /// </summary>
    private void OnClickButton()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.Btn.bet;
        UIGame40Root.GetInstance().InitBtnInput();
        UIGame40Root.GetInstance().SetAllChildObjDark();
        UIGame40Root.GetInstance().SetBetItemId(this.curItemId);
        this.payBet.transform.Find("ImageBg").gameObject.SetActive(true);
        this.payBet.transform.Find("Texth").gameObject.SetActive(false);
        if (this.curBet != string.Empty)
        {
            this.payBet.transform.Find("TextS").gameObject.SetActive(false);
            this.payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            base.StartCoroutine("LoopFlash");
            this.payBet.transform.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns 0 when there is no stake. Otherwise the example stake "12" with multiple 100 gives
    /// 1200.
    /// </summary>
    public int getGold()
    {
        if (this.curBet == string.Empty)
        {
            return 0;
        }
        return int.Parse(this.curBet) * this.multiple;
    }

    /// <summary>
    /// Unlike getGold, there is no empty check, so this relies on a stake having been entered.
    /// curDisNum is read in ten-thousandths: 1200 at 500 gives 60.
    /// </summary>
    public int getRebate()
    {
        return (int)(int.Parse(this.curBet) * this.multiple * (this.curDisNum / 10000f));
    }

    public int getDiscount()
    {
        return (int)(int.Parse(this.curBet) * this.multiple * (this.curDisNum / 10000f));
    }

    /// <summary>
    /// The room is curGameId from 4 upward, otherwise special4D. Parsing as long makes the stake
    /// times multiple a long product.
    /// </summary>
    public LotteryProto.oneBet getBetData()
    {
        LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
        oneBet.countryType = UIGame40Root.GetInstance().curCountryId;
        if (UIGame40Root.GetInstance().curGameId >= 4)
        {
            oneBet.roomType = UIGame40Root.GetInstance().curGameId;
        }
        else
        {
            oneBet.roomType = UIGame40Root.GetInstance().special4D;
        }
        oneBet.betType = this.numType;
        oneBet.betNumber = "0";
        oneBet.betJetton = long.Parse(this.curBet) * this.multiple;
        oneBet.betType_2 = 0;
        return oneBet;
    }

    /// <summary>
    /// Gold minus discount, truncated to int: 1200 at a curDisNum of 500 gives 1140.
    /// </summary>
    public int getGoldAfterDiscount()
    {
        return (int)(int.Parse(this.curBet) * this.multiple - int.Parse(this.curBet) * this.multiple * (this.curDisNum / 10000f));
    }

    /// <summary>
    /// -1 deletes the last digit. A first digit of 0 is refused, so the stake never has a leading
    /// zero. Length is capped by the root's betCount: with betCount 3, "12" plus 5 gives "125" and
    /// a further digit is ignored.
    /// </summary>
    public void OnButtonInput(int num)
    {
        if (num == -1)
        {
            if (this.curBet != string.Empty)
            {
                this.curBet = this.curBet.Substring(0, this.curBet.Length - 1);
            }
        }
        else if (this.curBet == string.Empty && num != 0 && this.curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            this.curBet += num;
        }
        else if (this.curBet != string.Empty && this.curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            this.curBet += num;
        }
        // Any non-empty stake stops the blinking and shows the number. Emptying it restarts the
        // blink, stopping first so only one loop runs.
        if (this.curBet != string.Empty)
        {
            this.ChangeTxtNum(this.curDisNum, int.Parse(this.curBet));
            base.StopCoroutine("LoopFlash");
            this.payBet.transform.Find("TextNum").GetComponent<Text>().text = this.curBet;
            this.payBet.transform.Find("TextS").gameObject.SetActive(false);
            this.payBet.transform.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            this.payBet.transform.Find("TextNum").gameObject.SetActive(false);
            base.StopCoroutine("LoopFlash");
            base.StartCoroutine("LoopFlash");
            this.ChangeTxtNum(0f, 0);
        }
    }

    /// <summary>
    /// Labels are always written, but while no type is chosen or the stake is zero, the Texth
    /// placeholders are shown instead of the values.
    /// </summary>
    private void ChangeTxtNum(float disNum, int goldNum)
    {
        this.txtSubtotal.text = GameHelper.GetMoneyStr((int)(goldNum * this.multiple - goldNum * this.multiple * (disNum / 10000f)));
        this.txtDiscount.text = GameHelper.GetMoneyStr((int)(goldNum * this.multiple * (disNum / 10000f)));
        if (this.numType == 0 || goldNum == 0)
        {
            base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
            base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
            base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
            base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
        }
        else
        {
            base.transform.Find("TextDis").GetComponent<Text>().enabled = true;
            base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = true;
            base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = false;
            base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = false;
        }
    }

    public void SetItemId(int targetId)
    {
        this.curItemId = targetId;
        this.numType = 0;
        // Title is one-based: id 0 shows "1.".
        this.transform.Find("TextTitle").GetComponent<Text>().text = this.curItemId + 1 + ".";
    }

    public void SetDiscount(LotteryProto.roomDisc disc)
    {
        this.discT = disc;
        this.curDisNum = disc.disc_normal;
    }

    /// <summary>
    /// Same visibility switch that ChangeTxtNum applies for an empty or untyped row.
    /// </summary>
    public void HideDiscount()
    {
        base.transform.Find("TextDis").GetComponent<Text>().enabled = false;
        base.transform.Find("TextSubtotal").GetComponent<Text>().enabled = false;
        base.transform.Find("TextDis/Texth").GetComponent<Text>().enabled = true;
        base.transform.Find("TextSubtotal/Texth").GetComponent<Text>().enabled = true;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Ends the row's selected state. The Texth placeholder returns only when no stake was typed.
    /// </summary>
    public void clearData()
    {
        base.StopCoroutine("LoopFlash");
        this.payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        if (this.curBet == string.Empty)
        {
            this.payBet.transform.Find("TextS").gameObject.SetActive(false);
            this.payBet.transform.Find("Texth").gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Setting type.value and recordValue both to 0 means Update sees no change. For that reason
    /// numType is cleared here directly, not through the dropdown path.
    /// </summary>
    public void ResetAllData()
    {
        this.type.value = 0;
        this.txtOdds.GetComponent<Text>().enabled = false;
        this.txtOdds.transform.Find("Texth").gameObject.SetActive(true);
        this.payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        this.payBet.transform.Find("TextS").gameObject.SetActive(false);
        this.payBet.transform.Find("TextNum").gameObject.SetActive(false);
        this.payBet.transform.Find("Texth").gameObject.SetActive(true);
        this.HideDiscount();
        this.curBet = string.Empty;
        this.curLuckNum = 0;
        this.targetLuckNum = 9;
        this.numType = 0;
        this.recordValue = 0;
    }

    /// <summary>
    /// Acts only when the dropdown value differs from the one last handled.
    /// </summary>
    private void Update()
    {
        if (this.type.value < 0)
        {
            return;
        }
        if (this.recordValue != this.type.value)
        {
            this.recordValue = this.type.value;
            if (this.type.value == 0)
            {
                this.numType = 0;
                this.ChangeTxtNum(this.curDisNum, 0);
            }
            else
            {
                // Dropdown value v maps to shioBetTypes[v - 1], matching the option order built in
                // InitTypes.
                this.numType = this.shioBetTypes[this.recordValue - 1];
                if (this.curBet != string.Empty)
                {
                    this.ChangeTxtNum(this.curDisNum, int.Parse(this.curBet));
                }
            }
            // After a type change, the root revalidates, re-selects this row and, if set,
            // writeOdds runs.
            UIGame40Root.GetInstance().CheckData();
            UnityEngine.Debug.Log(string.Concat(new object[]
            {
                "当前预制体为：",
                this.curItemId,
                " 当前类型为:",
                this.numType
            }));
            UIGame40Root.GetInstance().SetBetItemId(this.curItemId);
            if (this.writeOdds != null)
            {
                this.writeOdds();
            }
        }
    }

    public int getNumType()
    {
        return this.numType;
    }

    public delegate void WriteOddsHandler();
}
