using UnityEngine;

// The bank's events: BankQueryReply carries a query's reply, BankWithdrawReply the withdrawal's.
public enum eGlobalEvent
{
    /// <summary>
    /// These ids share the GlobalEventNotify id space with LobbyManager's EVENT_ constants and must
    /// not collide with them.
    /// </summary>
    BankQueryReply = 30,
    BankWithdrawReply = 31,
}

// A bank query's reply: the balance (withdraw), the records or a day's records (status), or the refusal.
public class _queryBankParam
{
    public object px;
    public object pu;
    /// <summary>
    /// Exactly one of these three is set for each reply. A listener tells the kind of reply by
    /// which one is non-null.
    /// </summary>
    public ClientProto.SC_CMD_QUERY_BANK_WITHDRAW withdraw;
    public ClientProto.SC_CMD_QUERY_BANK_STATUS status;
    public ClientProto.SC_CMD_QUERY_BANK refusal;
}

// The withdrawal's reply.
public class _insertBackParam
{
    public object pz;
    public object pu;
    public ClientProto.SC_CMD_INSERT_BANK reply;
}

// The lobby's bank: its queries and the withdrawal, whose replies go to the bank page as events; a day's records;
// and the chips added at a table.
public partial class LobbyManager
{
    private void InitBank()
    {
        // All three query replies share OnQueryBank, which tells them apart by msg.cmd.
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_BANK_WITHDRAW, OnQueryBank);
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_BANK_STATUS, OnQueryBank);
        NetManager.AddCmdCallback(MessageCmd.CMD_QUERY_BANK_RECORD_DAY, OnQueryBank);
        NetManager.AddCmdCallback(MessageCmd.CMD_INSERT_BANK, OnInsertBank);
    }

    // Asks for the bank's tab: 1 the balance, 2 the records.
    public void QueryBankTab(int type, bool isLobby, string tbcode)
    {
        UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);
        ClientProto.CS_CMD_QUERY_BANK req = new ClientProto.CS_CMD_QUERY_BANK();
        // Any type other than 1 asks for the records.
        req.cmd = (int)(type == 1 ? MessageCmd.CMD_QUERY_BANK_WITHDRAW : MessageCmd.CMD_QUERY_BANK_STATUS);
        req.body = new ClientProto.CS_CMD_QUERY_BANK_body();
        req.body.isLobby = isLobby;
        req.body.tbcode = tbcode;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    // Withdraws the amount from the bank.
    public void insertBank(long amount)
    {
        UIManager.ShowUI(UIManager.UIPageType_LockScreen, false);
        ClientProto.CS_CMD_INSERT_BANK req = new ClientProto.CS_CMD_INSERT_BANK();
        req.cmd = (int)MessageCmd.CMD_INSERT_BANK;
        req.body = new ClientProto.CS_CMD_INSERT_BANK_body();
        req.body.amount = amount;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    public void closeBank()
    {
        UIManager.HideUI("UIBankGartaroPage");
    }

    // Asks for one day's records (cmd 67 the bank's, 88 the number game's).
    public void QueryRecordDay(int cmd, string date, int page)
    {
        ClientProto.CS_CMD_QUERY_RECORD_DAY req = new ClientProto.CS_CMD_QUERY_RECORD_DAY();
        req.cmd = cmd;
        req.body = new ClientProto.CS_CMD_QUERY_RECORD_DAY_body();
        req.body.date = date;
        req.body.page = page;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    public void AddChipsInGame(string gameId, long coin)
    {
        ClientProto.CS_CMD_ADD_CHIPS req = new ClientProto.CS_CMD_ADD_CHIPS();
        req.cmd = (int)MessageCmd.CMD_ROOM_ADDCHIPS;
        req.body = new ClientProto.CS_CMD_ADD_CHIPS_body();
        req.body.gameid = gameId;
        req.body.coin = coin;
        NetManager.Send(JsonUtility.ToJson(req), false);
    }

    private void OnQueryBank(NetMessage msg)
    {
        // Parsed first as the common reply to read result. A refusal is passed whole, and the
        // specific types are parsed only on success.
        ClientProto.SC_CMD_QUERY_BANK res = msg.Parse<ClientProto.SC_CMD_QUERY_BANK>();
        _queryBankParam param = new _queryBankParam();
        if (!res.body.result)
        {
            param.refusal = res;
        }
        else if (msg.cmd == MessageCmd.CMD_QUERY_BANK_WITHDRAW)
        {
            param.withdraw = msg.Parse<ClientProto.SC_CMD_QUERY_BANK_WITHDRAW>();
        }
        else
        {
            // Both the status reply and the day-record reply end up in status.
            param.status = msg.Parse<ClientProto.SC_CMD_QUERY_BANK_STATUS>();
        }
        GlobalEventNotify.GetInstance().DispatchEvent((int)eGlobalEvent.BankQueryReply, param);
    }

    private void OnInsertBank(NetMessage msg)
    {
        _insertBackParam param = new _insertBackParam();
        // Passed whole, whether or not the withdrawal succeeded.
        param.reply = msg.Parse<ClientProto.SC_CMD_INSERT_BANK>();
        GlobalEventNotify.GetInstance().DispatchEvent((int)eGlobalEvent.BankWithdrawReply, param);
    }
}
