using UnityEngine;
using UnityEngine.UI;
using System;

public class UGUIGame10LocText : MonoBehaviour {
    public int locID = 0;// 同时存在时优先选择使用locID
    public LocKey locType;
    public void ydd(int id) {
        this.locID = id;
        dft();
    }
    public void dfv(LocKey type) {
        this.locID = (int)type;
        dft();
    }
    public void dfu(int id) {
        locID = id;
        dft();
    }
    private void OnEnable() {
        dft();
    }
    private void yda() {
        dft();
    }
    private void Start() {
        dft();
    }
    public void yde(LocKey type) {
        locID = (int)type;
        dft();
    }
    public void ydc() {
        dft();
    }
    private void ydb() {
        dft();
    }
    public void dft() {
        string str = String.Empty;
        if (locID > 0) {
            str = LocManager.GetInstance().GetText((LocKey)locID);
        } else {
            str = LocManager.GetInstance().GetText(locType);
        }

        if (str != null && str.Length > 0) {
            this.GetComponent<Text>().text = str.Replace("<br>", "\n");
        } else {
            this.GetComponent<Text>().text = String.Empty;
        }
    }
}
