using System;
using UnityEngine;

// A slot item's game download: every game's resources ship with the program, so no game is new and none downloads.
public class UIDoItemDownScp : MonoBehaviour
{
    public void Init()
    {
    }

    public bool IsNewGame()
    {
        return false;
    }

    /// <summary>
    /// Always returns false and never calls onDownload.
    /// </summary>
    public bool ShowDownloadPrompt(string content, Action onDownload)
    {
        return false;
    }

    public void StartDownload()
    {
    }
}
