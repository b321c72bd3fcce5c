using UnityEngine;

// A game table's root: the table on screen (none while in the lobby) and the sequence number of its last game
// step, which the heartbeat reports.
public class TableRoot<T> : MonoBehaviour where T : TableRoot<T>
{
    /// <summary>
    /// This static is per closed type, so each game's root class has its own instance.
    /// </summary>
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
        // False before a room is entered, or when the member list is missing.
        return room != null && room.memberlist != null && System.Array.Exists(room.memberlist, m => m.chair == chair);
    }

    // A one-line tip over the table.
    public void AddTopTipPage(string text)
    {
        UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage(text, 2f);
    }

    /// <summary>
    /// The last root to wake becomes the instance. OnDestroy clears it only while it is still this
    /// root, so an old root destroyed after a new one woke leaves the new one in place. Overrides
    /// must call the base.
    /// </summary>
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
public class UIGame5Root : TableRoot<UIGame5Root> { public void ShowSitTimerCountDown(bool show) { } }
public class UIGame8Root : TableRoot<UIGame8Root> { }
public class UIGame9Root : TableRoot<UIGame9Root> { }
public class UIGame10Root : TableRoot<UIGame10Root> { }
public class UIGame11Root : TableRoot<UIGame11Root> { }
public class UIGame25Root : TableRoot<UIGame25Root> { }
public class UIGame30Root : TableRoot<UIGame30Root> { }
namespace Game13 { public class UIGame13Root : TableRoot<UIGame13Root> { } }
namespace Evrolia { public class UIGame17Root : TableRoot<UIGame17Root> { } }
namespace Game18 { public class UIGame18Root : TableRoot<UIGame18Root> { } }
namespace Game19 { public class UIGame19Root : TableRoot<UIGame19Root> { } }
namespace Game20 { public class UIGame20Root : TableRoot<UIGame20Root> { } }
