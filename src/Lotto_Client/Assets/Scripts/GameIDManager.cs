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

    private readonly List<Game9Item> mShioItems = new List<Game9Item>();
    private readonly List<Game6Item> mNumItems = new List<Game6Item>();

    public void SetId(int roomType)
    {
        curRoomType = roomType;
        for (int i = 0; mItem != null && i < mItemCount; i++)
        {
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
            Game6Item num = item.GetComponent<Game6Item>();
            if (num != null)
            {
                num.SetInitItemInfo(i);
                num.SetMultiple(mMultiple);
                num.GameResetItem();
                mNumItems.Add(num);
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
            if (odds.betType > 500)
            {
                types[odds.betType] = odds.betType;
            }
        }
        foreach (Game9Item item in mShioItems)
        {
            Game9Item row = item;
            row.SetDiscount(room.disc);
            row.InitTypes(mMultiple, types);
            row.writeOdds = () => row.SetOdds(GetPrize(room, row.getNumType()));
        }
        foreach (Game6Item item in mNumItems)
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
                return (int)((long)odds.odds * mMultiple / 10000);
            }
        }
        return 0;
    }

    // A key's digit (or -1, delete) for the amount of the chosen row.
    public void OnClickBets(int number)
    {
        int id = UIGame40Root.GetInstance().betItemId;
        if (id >= 0 && id < mShioItems.Count)
        {
            mShioItems[id].OnButtonInupt(number);
        }
        else if (id >= 0 && id < mNumItems.Count)
        {
            mNumItems[id].ClickNums(number);
        }
        UIGame40Root.GetInstance().CheckData();
    }

    // The number plays (4D/3D/2D, the quick bet) type numbers, pick random ones and use the menu keys and the
    // upgrade mask. The rows here (zodiac and digit rows) carry their numbers: these change nothing on them.
    public void OnClickNums(int number)
    {
    }

    public void RandomNumber(int number)
    {
    }

    public void SetMaskStatus()
    {
    }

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
        foreach (Game6Item item in mNumItems)
        {
            item.ClearAllCheck();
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
                bets.Add(item.paySendData());
            }
        }
        foreach (Game6Item item in mNumItems)
        {
            if (item.GetCurBetMult() > 0)
            {
                bets.Add(item.GetBetData());
            }
        }
        if (bets.Count == 0)
        {
            return;
        }
        CS_SUBS_SEND_BET req = new CS_SUBS_SEND_BET();
        req.bets = bets.ToArray();
        UIManager.SendGameMessage(il.CMD_GAME_MESSAGE, "40", 1, JsonUtility.ToJson(req));
    }
}
