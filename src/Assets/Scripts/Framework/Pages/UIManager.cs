/*
 * Keeps the open pages in mPages, oldest first, on a canvas created on first use and kept across
 * scene loads. ShowUI either moves an open page to the end of the list and the front of the
 * canvas, or instantiates it from Resources by key. HideUI destroys the page, so showing it again
 * loads a fresh copy. Entries whose objects were destroyed elsewhere are pruned by ShowUI and
 * GetCurKey.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The page manager: a page is a view under Resources, opened by its key (its path) on the UI canvas, kept while it
// is open, and closed; the last one opened is on top.
public static class UIManager
{
    public const string UIPageType_Login = "UILoginPage";
    public const string UIPageType_Home = "UIHomePage";
    public const string UIPageType_Loading = "UIWaitTipsPage";
    public const string UIPageType_LockScreen = "UILockScreenPage";
    public const string UIPageType_Announce = "UIAnnouncementPage";
    public const string UIPageType_Register = "UIRegisterPage";
    public const string UIPageType_ADS = "UIUrlAdsPage";
    public const string UIPageType_Tutorial = "UITutorialPage";
    public const string UIPageType_Network = "UINetworkPage";
    public const string AlertRedNote = "AlertRedNotePage";
    public const string NotificationTipsTop = "NotificationTopTipsPage";

    /// <summary>
    /// List order is stacking order: the last entry is the page on top, and it is what GetCurKey
    /// returns.
    /// </summary>
    private static readonly List<KeyValuePair<string, GameObject>> mPages = new List<KeyValuePair<string, GameObject>>();
    private static Transform mCanvas;

    public static string GetTipsPageType()
    {
        return "UITipsPage";
    }

    public static string GetMessageBoxPageType()
    {
        return "UIMessageBoxPage";
    }

    public static Transform GetCanvas()
    {
        if (mCanvas == null)
        {
            GameObject go = new GameObject("Canvas", typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
            go.GetComponent<CanvasScaler>().uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            go.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
            Object.DontDestroyOnLoad(go);
            mCanvas = go.transform;
            // A missing canvas means any listed pages were on the old one, so the list is emptied.
            mPages.Clear();
        }
        return mCanvas;
    }

    public static GameObject ShowUI(string key, bool closeOthers)
    {
        Transform canvas = GetCanvas();
        // Unity reports destroyed objects as null, so entries for pages destroyed elsewhere are
        // removed first.
        mPages.RemoveAll(p => p.Value == null);
        if (closeOthers)
        {
            // Iterates a copy because HideUI removes entries from the list.
            foreach (KeyValuePair<string, GameObject> page in mPages.ToArray())
            {
                if (page.Key != key)
                {
                    HideUI(page.Key);
                }
            }
        }
        int index = mPages.FindIndex(p => p.Key == key);
        GameObject go;
        // Reopening moves the entry to the end: with [Login, Register], ShowUI(Login) gives
        // [Register, Login].
        if (index >= 0)
        {
            go = mPages[index].Value;
            mPages.RemoveAt(index);
        }
        else
        {
            GameObject prefab = Resources.Load<GameObject>(key);
            if (prefab == null)
            {
                Debug.LogError("UIManager: no page " + key);
                // Callers get null for an unknown key.
                return null;
            }
            go = Object.Instantiate(prefab, canvas);
            // Drops the "(Clone)" suffix that Instantiate adds.
            go.name = prefab.name;
        }
        mPages.Add(new KeyValuePair<string, GameObject>(key, go));
        go.transform.SetAsLastSibling();
        go.SetActive(true);
        return go;
    }

    public static void HideUI(string key)
    {
        int index = mPages.FindIndex(p => p.Key == key);
        if (index < 0)
        {
            return;
        }
        GameObject go = mPages[index].Value;
        mPages.RemoveAt(index);
        if (go != null)
        {
            Object.Destroy(go);
        }
    }

    public static string GetCurKey()
    {
        mPages.RemoveAll(p => p.Value == null);
        // Returns an empty string when no page is open.
        return mPages.Count == 0 ? string.Empty : mPages[mPages.Count - 1].Key;
    }

    // Sends a game message: the table's request (json) to its game on the server, under its sub-command.
    public static void SendGameMessage(MessageCmd cmd, string gameId, int subCmd, string json)
    {
        ClientProto.CS_CMD_GAME_MESSAGE msg = new ClientProto.CS_CMD_GAME_MESSAGE();
        msg.cmd = (int)cmd;
        msg.gameid = gameId;
        msg.subcmd = subCmd;
        msg.body = new ClientProto.CS_CMD_GAME_MESSAGE_body();
        // The sub-command's JSON travels as a string in privatedata, while the game id and
        // sub-command ride in the outer message.
        msg.body.privatedata = json;
        NetManager.Send(JsonUtility.ToJson(msg), false);
    }

    public static GameObject GetPage(string key)
    {
        // Skips destroyed entries without pruning them.
        int index = mPages.FindIndex(p => p.Key == key && p.Value != null);
        return index < 0 ? null : mPages[index].Value;
    }
}
