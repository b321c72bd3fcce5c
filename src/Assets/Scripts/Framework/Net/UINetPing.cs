/*
 * Shows a network-quality icon by repeatedly pinging the first IP address in the game's config
 * data. OnEnable creates a Ping and starts the DoPing coroutine. Once per interval, DoPing checks
 * whether the ping has finished; if so, it records the round-trip time, maps it to a level, swaps
 * the sprite and replaces the ping with a fresh one. OnDisable stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;


public class UINetPing : MonoBehaviour
{
    [SerializeField]
    private Sprite[] mSpriteArray;
    [SerializeField]
    private Image mNetImage;
    private Ping mPing;
    private bool mIsPing = true;
    private int mCurFlashingRate = 1;
    public string mCurIp = string.Empty;
    public int mCurPing;

    /// <summary>
    /// Round-trip thresholds in milliseconds. For example, 150 falls in the second band and gives
    /// level 3, while anything above 330 gives level 1.
    /// </summary>
    private int mLevel1 = 110;
    private int mLevel2 = 220;
    private int mLevel3 = 330;
    private int mLevel4 = 460;



    IEnumerator DoPing()
    {
        while (mIsPing)
        {
            // A ping that is still in flight is left alone and checked again after the next
            // interval, so a slow reply delays the update rather than being cancelled.
            yield return new WaitForSeconds(mCurFlashingRate);
            if (mPing.isDone)
            {
                mCurPing = mPing.time;
                setNetWorkInfo(mPing.time);
                mPing.DestroyPing();
                mPing = new Ping(mCurIp);
            }
            
        }
    }

    private void OnEnable()
    {
        JosnConfigData config = GameManager.GetInstance().GetConfigData();
        if (config != null)
        {
			List<IPData> listData = config.ip_data;
			if (null != listData && listData.Count > 0)
			{
				IPData ip_item = listData[0];
				mCurIp = ip_item.ip;
				mPing = new Ping(ip_item.ip);
				StartCoroutine(DoPing());
			}
        }
    }

    private void Update()
    {
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    private void OnDestroy()
    {
        mSpriteArray = null;
        mNetImage = null;
    }

    private void setPing()
    {
        JosnConfigData config = GameManager.GetInstance().GetConfigData();
        if (config != null)
        {
			List<IPData> listData = config.ip_data;
			if (null != listData && listData.Count > 0)
			{
				IPData ip_item = listData[0];
				mCurIp = ip_item.ip;
				mPing = new Ping(ip_item.ip);
				StartCoroutine(DoPing());
			}
        }

    }

    /// <summary>
    /// Returns 4 for the fastest band down to 1 for anything slower. The result is used directly as
    /// an index into mSpriteArray, so the array needs entries up to index 4.
    /// </summary>
    private int SetNetWorkLevel(int time)
    {
        if (time <= mLevel1)
            return 4;
        else if (time <= mLevel2 && time > mLevel1)
            return 3;
        else if (time <= mLevel3 && time > mLevel2)
            return 2;
        return 1;
    }

    public void SetNetWorkShowingInfo(int mPingValue)
    {
        int mNetWorkLevel = SetNetWorkLevel(mPingValue);

        mNetImage.sprite = mSpriteArray[mNetWorkLevel];
    }

    public void setNetWorkInfo(int i)
    {
        int mNetWorkLevel = SetNetWorkLevel(i);

        mNetImage.sprite = mSpriteArray[mNetWorkLevel];
    }

    int CheckLevel(int time)
    {
        if (time <= mLevel1)
            return 4;
        else if (time <= mLevel2 && time > mLevel1)
            return 3;
        else if (time <= mLevel3 && time > mLevel2)
            return 2;
        return 1;
    }

    void IsShow()
    {
    }
}
