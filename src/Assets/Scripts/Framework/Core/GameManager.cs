using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IPData
{
    public string ip;
    public int port;
}

// The program's settings (Resources/Settings.json): a configured test server (or an empty address: then the client
// connects to the first server of the list downloaded from serverListUrl) and the address of the server list.
[Serializable]
public class JosnConfigData
{
    public List<IPData> ip_data = new List<IPData>();
    public string serverListUrl;
}

public enum enEnterGameAction
{
    enFunc_Default,
    enFunc_SevenPage,
    enFunc_SlotMachine,
    enFunc_FiveDragon,
    enFunc_CashCove,
    enFunc_SDDeluxe,
    enFunc_SuperDragon,
    enFunc_BirdParty,
    enFunc_NostrumGems,
    enFunc_NumbergamePage,
}

// The part of the client that the player last played in.
public enum FuncArea
{
    enFunc_Default,
    enFunc_Lottery,
}

public class GameManager : LMMonoSingleton<GameManager>
{
    public enum enTipsType
    {
        enType_Box,
        enType_Tip,
    }

    public FuncArea CurFuncArea;
    private JosnConfigData mConfigData;
    private bool mBack;
    private enEnterGameAction mEnterGameAction;
    private string mEnterGameId;
    private readonly List<string> mTags = new List<string>();
    private bool mHorizontalScreen = true;

    /// <summary>
    /// Resources/Settings must exist: a missing asset leaves settings null and the next line
    /// throws. The settings are loaded before the managers below and before Boot starts the server
    /// list download.
    /// </summary>
    public void Init()
    {
        TextAsset settings = Resources.Load<TextAsset>("Settings");
        mConfigData = JsonUtility.FromJson<JosnConfigData>(settings.text);
        SoundManager.GetInstance().LoadSounds(PrefsKey.SoundGroup.Common, typeof(SOUND_IDX_LIST));
        SoundManager.GetInstance().LoadSounds(PrefsKey.SoundGroup.Lobby, typeof(MUSIC_IDX_LIST));
        SoundManager.GetInstance().LoadSounds(PrefsKey.SoundGroup.Lobby, typeof(LocKeySound));
        SoundManager.GetInstance().LoadSounds(PrefsKey.SoundGroup.Game, typeof(SoundConfigure));
        SoundManager.GetInstance().LoadSounds(PrefsKey.SoundGroup.Game, typeof(Gm_Res.Audio));
        LMMonoSingleton<LoginManager>.GetInstance().Init();
        LobbyManager.GetInstance().Init();
    }

    // Shows the server's error: its text in a box, or as a tip.
    public static void ShowMessageTipsWithErrorCode(string code, enTipsType type, string title)
    {
        // The code itself is the text shown. An empty or null title falls back to the notice
        // title.
        if (type == enTipsType.enType_Box)
        {
            GameObject box = UIManager.ShowUI(UIManager.GetMessageBoxPageType(), false);
            box.GetComponent<UIMessageBoxPage>().InitMessageBoxPage(enMessageBoxType.enMessageBoxType_OK,
                string.IsNullOrEmpty(title) ? LocManager.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE) : title, code, null);
        }
        else
        {
            UIManager.ShowUI(UIManager.GetTipsPageType(), false).GetComponent<UITipsPage>().OpenTipsPage(code, 2f);
        }
    }

    // The text of the reason the server gives for sending the player back to the lobby.
    public static string GetLobbyBackReason(string reason)
    {
        LocKey key;
        // A reason naming a LocKey gives that key's text, and anything else, null included, comes
        // back unchanged. A numeric string such as "3" also parses, giving (LocKey)3's text, or
        // its name when the table has none.
        return System.Enum.TryParse(reason, out key) ? LocManager.GetInstance().GetText(key) : reason;
    }

    public void SetBack(bool back)
    {
        mBack = back;
    }

    public void SetEnterGameAction(enEnterGameAction action)
    {
        mEnterGameAction = action;
    }

    public void SetEnterGameId(string gameId)
    {
        mEnterGameId = gameId;
    }

    // The lobby function the player was last in (a slot game's room reopens it), and the game id to open after an update.
    public enEnterGameAction CurFunctionEnum
    {
        get { return mEnterGameAction; }
    }

    public string CurFunOpenVal { get; set; }

    public string[] GetTags()
    {
        // This is a copy, so callers can't change the list.
        return mTags.ToArray();
    }

    public JosnConfigData GetConfigData()
    {
        return mConfigData;
    }

    // Whether the tables are laid out for a landscape screen.
    public bool IsHorizontalScreen()
    {
        return mHorizontalScreen;
    }

    public void SetHorizontalScreen(bool horizontal)
    {
        mHorizontalScreen = horizontal;
    }
}
