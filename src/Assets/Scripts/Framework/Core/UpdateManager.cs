/*
 * Init builds one instance of each state, keyed by its class name, and must run before any
 * ChangeState, since a name missing from the dictionary throws KeyNotFoundException. ChangeState
 * exits the current state before entering the next one, and Update forwards each tick only to the
 * current state.
 */
using System.Collections.Generic;

// The client's state machine: CStateLogin (the login page), CStateHome (the lobby), CStateGame (at a table).
public static class UpdateManager
{
    private static readonly Dictionary<string, CState> mStates = new Dictionary<string, CState>();
    private static CState mCurState;

    public static string CurState
    {
        // Empty before the first ChangeState; otherwise the class name, such as "CStateGame",
        // which is also the key ChangeState takes.
        get { return mCurState == null ? string.Empty : mCurState.GetType().Name; }
    }

    public static void Init()
    {
        mStates.Clear();
        mCurState = null;
        foreach (CState state in new CState[] { new CStateLogin(), new CStateHome(), new CStateGame() })
        {
            mStates[state.GetType().Name] = state;
        }
    }

    public static void Update()
    {
        if (mCurState != null)
        {
            mCurState.Update();
        }
    }

    public static void ChangeState(string name, bool bReEnter)
    {
        // A request for the current state is ignored unless bReEnter is true; then the state exits
        // and enters again.
        if (mCurState != null && CurState == name && !bReEnter)
        {
            return;
        }
        if (mCurState != null)
        {
            mCurState.Exit();
        }
        mCurState = mStates[name];
        mCurState.Enter();
    }
}

public abstract class CState
{
    public virtual void Enter()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Exit()
    {
    }
}

public class CStateLogin : CState
{
    public override void Enter()
    {
        UIManager.ShowUI(UIManager.UIPageType_Login, true);
    }

    public override void Exit()
    {
        UIManager.HideUI(UIManager.UIPageType_Login);
    }
}

public class CStateHome : CState
{
    public override void Enter()
    {
        UIManager.ShowUI(UIManager.UIPageType_Home, true);
    }

    public override void Exit()
    {
        UIManager.HideUI(UIManager.UIPageType_Home);
    }
}

// At a table: the page of the entered room's game.
public class CStateGame : CState
{
    /// <summary>
    /// Kept so that Exit hides the page Enter showed, because OnBackLobby clears mEnterRes before
    /// changing state.
    /// </summary>
    private string mTableKey;

    public override void Enter()
    {
        // Needs mEnterRes, which OnRoomEnter sets before changing state; for example, gameid "17"
        // gives "UIGame17Root".
        mTableKey = LobbyManager.GetTableKey(LobbyManager.GetInstance().mEnterRes.gameid);
        UIManager.ShowUI(mTableKey, true);
    }

    public override void Exit()
    {
        UIManager.HideUI(mTableKey);
    }
}
