/*
 * Shows one entry of the history list: the date read from a record's JSON, plus a highlight image
 * that is toggled on selection.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TexaspokerProto;

public class UIHistoryPageItem : MonoBehaviour
{
    [SerializeField]
    private Text mDateText;
    [SerializeField]
    private Image mSelectImage;

    /// <summary>
    /// bklj and bklk toggle the highlight exactly as Select and Deselect do.
    /// </summary>
    public void bklj()
    {
        mSelectImage.gameObject.SetActive(true);
    }

    public void bklk()
    {
        mSelectImage.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    public void Select()
    {
        mSelectImage.gameObject.SetActive(true);
    }

    public void Deselect()
    {
        mSelectImage.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        mDateText = null;
        mSelectImage = null;
    }

    private void Start()
    {
    }

    /// <summary>
    /// Reads time as seconds after 1970-01-01 and adds 7 hours; time 86400 prints 1970-01-02
    /// 07:00, with two spaces between date and time.
    /// </summary>
    public void SetHistory(string json)
    {
        GameHistory history = JsonUtility.FromJson<GameHistory>(json);
        int seconds = history.time;
        DateTime date = new DateTime(1970, 1, 1);
        date = date.AddSeconds(seconds);
        date = date.AddHours(7f);
        mDateText.text = date.ToString("yyyy-MM-dd  HH:mm");
    }

    /// <summary>
    /// Same conversion and formatting as SetHistory.
    /// </summary>
    public void bkli(string json)
    {
        GameHistory history = JsonUtility.FromJson<GameHistory>(json);
        int seconds = history.time;
        DateTime date = new DateTime(1970, 1, 1);
        date = date.AddSeconds(seconds);
        date = date.AddHours(7);
        mDateText.text = date.ToString("yyyy-MM-dd  HH:mm");
    }
}
