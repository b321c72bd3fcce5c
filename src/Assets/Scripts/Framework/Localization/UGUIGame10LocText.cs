/*
 * Shows a LocManager string in the Text component on the same object, keyed by locID when it is
 * positive and by the locType enum otherwise. Each setter and lifecycle hook calls UpdateContent,
 * so the text refreshes on enable, on start and on every key change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UGUIGame10LocText : MonoBehaviour {
    public int locID = 0;// 同时存在时优先选择使用locID
    public LocKey locType;
    public void SetString(int id) {
        this.locID = id;
        UpdateContent();
    }
    public void SetString(LocKey type) {
        this.locID = (int)type;
        UpdateContent();
    }
    public void SetTextType(int id) {
        locID = id;
        UpdateContent();
    }
    private void OnEnable() {
        UpdateContent();
    }
    private void yda() {
        UpdateContent();
    }
    private void Start() {
        UpdateContent();
    }
    public void SetTextType(LocKey type) {
        locID = (int)type;
        UpdateContent();
    }
    public void UpdateUIText() {
        UpdateContent();
    }
    private void ydb() {
        UpdateContent();
    }
    public void UpdateContent() {
        string str = String.Empty;
        // A locID of zero or below falls back to locType.
        if (locID > 0) {
            str = LocManager.GetInstance().GetText((LocKey)locID);
        } else {
            str = LocManager.GetInstance().GetText(locType);
        }

        // "<br>" markers become newlines, so "A<br>B" shows on two lines; a null or empty lookup
        // clears the text.
        if (str != null && str.Length > 0) {
            this.GetComponent<Text>().text = str.Replace("<br>", "\n");
        } else {
            this.GetComponent<Text>().text = String.Empty;
        }
    }
}
