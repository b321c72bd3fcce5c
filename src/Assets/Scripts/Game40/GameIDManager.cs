using System.Collections.Generic;
using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

// One play's panel of the lottery: its rows (copies of the row template), the draw, the odds and discount of the
// play, the keypad's amounts for the chosen row, and the bets of its rows.
public class GameIDManager : MonoBehaviour
{
    [HideInInspector]
    public int curRoomType;

    [SerializeField]
    private Text mDrawText;

    // The row template (a zodiac row or a number row) and how many rows the play has.
    [SerializeField]
    private GameObject mItem;

    [SerializeField]
    private int mItemCount;

    // The coins of one unit of an amount.
    [SerializeField]
    private int mMultiple = 1000;

    // The most digits of a number row's number.
    [SerializeField]
    private int mDigits = 4;

    // The bet types of the play's rooms, in the server's order: a number row's number of mDigits digits takes the
    // first, one digit fewer the next, and so on; the shorter numbers take the last.
    private readonly List<KeyValuePair<RoomList, roomOdds>> mBetTypes = new List<KeyValuePair<RoomList, roomOdds>>();

    private readonly List<Game9Item> mShioItems = new List<Game9Item>();
    private readonly List<Game6Item> mDigitItems = new List<Game6Item>();
    private readonly List<Game4DItem> mNumberItems = new List<Game4DItem>();

    public void SetId(int roomType)
    {
        curRoomType = roomType;
        // Without a template, no rows are made. Each copy is checked for all three row kinds, and
        // a kind it lacks is skipped.
        for (int i = 0; mItem != null && i < mItemCount; i++)
        {
            // Copies go under the template's parent. The template itself is left as it is.
            GameObject item = Instantiate(mItem, mItem.transform.parent);
            item.name = mItem.name + i;
            item.SetActive(true);
            Game9Item shio = item.GetComponent<Game9Item>();
            if (shio != null)
            {
                shio.SetItemId(i);
                shio.ResetAllData();
                mShioItems.Add(shio);
            }
            Game6Item digit = item.GetComponent<Game6Item>();
            if (digit != null)
            {
                digit.SetInitItemInfo(i);
                digit.SetMultiple(mMultiple);
                digit.GameResetItem();
                mDigitItems.Add(digit);
            }
            Game4DItem number = item.GetComponent<Game4DItem>();
            if (number != null)
            {
                number.SetInitItemInfo(i);
                number.SetMultiple(mMultiple);
                number.GameResetItem();
                mNumberItems.Add(number);
            }
        }
    }

    public void MakeCountryId(int countryType, long gameUniqueId, string dateStr)
    {
        mDrawText.text = dateStr + "  #" + gameUniqueId;
    }

    public void SetOdds(RoomList room)
    {
        SortedDictionary<int, int> types = new SortedDictionary<int, int>();
        foreach (roomOdds odds in room.odds)
        {
            // Only bet types above 500 go to the zodiac dropdowns. The SortedDictionary fixes
            // their order by ascending type.
            if (odds.betType > 500)
            {
                types[odds.betType] = odds.betType;
            }
            // Every odds entry is kept, in the order the room lists it. SetBetType indexes this
            // list.
            mBetTypes.Add(new KeyValuePair<RoomList, roomOdds>(room, odds));
        }
        foreach (Game9Item item in mShioItems)
        {
            // A local for each row, so each lambda sets the odds of its own row.
            Game9Item row = item;
            row.SetDiscount(room.disc);
            row.InitTypes(mMultiple, types);
            row.writeOdds = () => row.SetOdds(GetPrize(room, row.getNumType()));
        }
        foreach (Game6Item item in mDigitItems)
        {
            item.SetDiscount(room.disc);
            item.SetInitItemOdds(GetPrize(room, 201));
        }
    }

    // What one unit of an amount wins on the bet type.
    private int GetPrize(RoomList room, int betType)
    {
        foreach (roomOdds odds in room.odds)
        {
            if (odds.betType == betType)
            {
                // Odds are in ten-thousandths of one unit. The long keeps odds × mMultiple from
                // overflowing before the division: 95000 × 1000 / 10000 = 9500.
                return (int)((long)odds.odds * mMultiple / 10000);
            }
        }
        return 0;
    }

    // A key's digit (or -1, delete) for the amount of the chosen row.
    public void OnClickBets(int number)
    {
        int id = UIGame40Root.GetInstance().betItemId;
        // An id of -1 (no row chosen) reaches no row, but the total is still counted again.
        if (id >= 0 && id < mShioItems.Count)
        {
            mShioItems[id].OnButtonInput(number);
        }
        else if (id >= 0 && id < mDigitItems.Count)
        {
            mDigitItems[id].ClickNums(number);
        }
        else if (id >= 0 && id < mNumberItems.Count)
        {
            mNumberItems[id].ClickBets(number);
        }
        UIGame40Root.GetInstance().CheckData();
    }

    // A key in number mode: a digit of the chosen number row's number.
    public void OnClickNums(int number)
    {
        Game4DItem row = GetChosenRow();
        if (row != null)
        {
            row.ClickNums(number, mDigits);
            SetBetType(row);
        }
    }

    // The random pick, under the mask: the chosen number row's number is the digit given and random ones.
    public void RandomNumber(int number)
    {
        Game4DItem row = GetChosenRow();
        if (row != null)
        {
            string num = number.ToString();
            // Random.Range with ints leaves out its upper bound, so each digit is 0 to 9. With 7
            // and mDigits 4, that is "7" plus three random digits.
            while (num.Length < mDigits)
            {
                num += Random.Range(0, 10);
            }
            row.SetNum(num);
            SetBetType(row);
        }
    }

    // The mask's click ends the random pick: the keypad types the row's amount.
    public void SetMaskStatus()
    {
        Game4DItem row = GetChosenRow();
        if (row != null)
        {
            row.Choose(UIGame40Root.Btn.bet);
        }
    }

    private Game4DItem GetChosenRow()
    {
        int id = UIGame40Root.GetInstance().betItemId;
        return id >= 0 && id < mNumberItems.Count ? mNumberItems[id] : null;
    }

    private void SetBetType(Game4DItem row)
    {
        // The count of missing digits, capped at the last bet type. With mDigits 4, "12" takes
        // index 2. With "1" and only three types, it takes index 2 too.
        int i = Mathf.Min(mDigits - row.GetNum().Length, mBetTypes.Count - 1);
        if (row.GetNum() != string.Empty && i >= 0)
        {
            row.SetBetType(mBetTypes[i].Key, mBetTypes[i].Value.betType, GetPrize(mBetTypes[i].Key, mBetTypes[i].Value.betType));
        }
        else
        {
            row.SetBetType(null, 0, 0);
        }
        UIGame40Root.GetInstance().CheckData();
    }

    // The keypad's menu keys and the upgrade mask: these panels have no use for them.
    public void OnclickMenuKeys(int idx)
    {
    }

    public void ClickUpgMask(bool value)
    {
    }

    // The keypad's clear: every row back to empty.
    public void Clear()
    {
        foreach (Game9Item item in mShioItems)
        {
            item.clearData();
            item.ResetAllData();
        }
        foreach (Game6Item item in mDigitItems)
        {
            item.ClearAllCheck();
            item.GameResetItem();
        }
        foreach (Game4DItem item in mNumberItems)
        {
            item.GameResetItem();
        }
        UIGame40Root.GetInstance().CheckData();
    }

    // The panel is left, or its bets were taken: its rows are emptied and the keypad types numbers again.
    public void ReSetMaskStatus()
    {
        Clear();
        UIGame40Root.GetInstance().btnData = UIGame40Root.Btn.num;
        UIGame40Root.GetInstance().betItemId = -1;
    }

    // Sends the bets of the rows that have a bet type and an amount.
    public void SubmitBet()
    {
        List<oneBet> bets = new List<oneBet>();
        foreach (Game9Item item in mShioItems)
        {
            if (item.getGold() > 0 && item.getNumType() != 0)
            {
                bets.Add(item.getBetData());
            }
        }
        foreach (Game6Item item in mDigitItems)
        {
            if (item.GetCurBetMult() > 0)
            {
                bets.Add(item.GetBetData());
            }
        }
        foreach (Game4DItem item in mNumberItems)
        {
            if (item.CanBet())
            {
                bets.Add(item.GetBetData());
            }
        }
        // When no row qualifies, nothing is sent.
        if (bets.Count == 0)
        {
            return;
        }
        CS_SUBS_SEND_BET req = new CS_SUBS_SEND_BET();
        req.bets = bets.ToArray();
        UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, "40", 1, JsonUtility.ToJson(req));
    }
}
