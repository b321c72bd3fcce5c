using UnityEngine;

// A game table's root: the table on screen (none while in the lobby) and the sequence number of its last game
// step, which the heartbeat reports.
public class TableRoot<T> : MonoBehaviour where T : TableRoot<T>
{
    protected static T mInstance;
    protected int mLogicSeq;

    public static T GetInstance()
    {
        return mInstance;
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    // Whether a player of the room entered sits in the chair.
    public bool CheckChairState(int chair)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().mEnterRes;
        return room != null && room.memberlist != null && System.Array.Exists(room.memberlist, m => m.chair == chair);
    }

    // A one-line tip over the table.
    public void AddTopTipPage(string text)
    {
        UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage(text, 2f);
    }

    protected virtual void Awake()
    {
        mInstance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (mInstance == this)
        {
            mInstance = null;
        }
    }
}

// The roots of the games whose tables are not part of this client.
public class UIGame5Root : TableRoot<UIGame5Root> { public static UIGame5Root gdn() { return mInstance; } public int gek() { return mLogicSeq; } public void ShowSitTimerCountDown(bool show) { } }
public class UIGame8Root : TableRoot<UIGame8Root> { public static UIGame8Root dhj() { return mInstance; } public int djf() { return mLogicSeq; } }
public class UIGame9Root : TableRoot<UIGame9Root> { public static UIGame9Root doq() { return mInstance; } public int dqk() { return mLogicSeq; } }
public class UIGame10Root : TableRoot<UIGame10Root> { public static UIGame10Root czc() { return mInstance; } public int dax() { return mLogicSeq; } }
public class UIGame11Root : TableRoot<UIGame11Root> { public static UIGame11Root dxb() { return mInstance; } public int dyw() { return mLogicSeq; } }
public class UIGame25Root : TableRoot<UIGame25Root> { public static UIGame25Root hrs() { return mInstance; } public int hsi() { return mLogicSeq; } }
public class UIGame30Root : TableRoot<UIGame30Root> { public static UIGame30Root ciw() { return mInstance; } public int cla() { return mLogicSeq; } }
namespace Game13 { public class UIGame13Root : TableRoot<UIGame13Root> { public static UIGame13Root ffy() { return mInstance; } public int fhh() { return mLogicSeq; } } }
namespace Evrolia { public class UIGame17Root : TableRoot<UIGame17Root> { public static UIGame17Root idm() { return mInstance; } public int icy() { return mLogicSeq; } } }
namespace Game18 { public class UIGame18Root : TableRoot<UIGame18Root> { public static UIGame18Root jvi() { return mInstance; } public int juw() { return mLogicSeq; } } }
namespace Game19 { public class UIGame19Root : TableRoot<UIGame19Root> { public static UIGame19Root kiy() { return mInstance; } public int kin() { return mLogicSeq; } } }
namespace Game20 { public class UIGame20Root : TableRoot<UIGame20Root> { public static UIGame20Root kuw() { return mInstance; } public int kul() { return mLogicSeq; } } }
