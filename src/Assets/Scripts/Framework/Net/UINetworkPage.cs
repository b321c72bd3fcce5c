/*
 * Once more than three seconds have passed since Start or InitWaitTime stored the timer, each
 * Update logs an error and asks GameHelper to reconnect with the TimeOut reason, until the timer
 * is stored again.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;



public class UINetworkPage : MonoBehaviour
{
	void OnDisable()
	{
	}

	void UnInit()
	{
		
	}

	// Update is called once per frame
    float timer;
    void Update()
    {
        if(Time.time - timer > 3f)
        {
            Debug.LogError("abc");
            GameHelper.HandleReconnect(GameHelper.ReconnectResean.TimeOut);
        }
    }

	void OnEnable()
	{
		
	}

    void InitWaitTime()
    {
        timer = Time.time;
    }

	void Init()
	{
	}

	void Start()
	{
        timer = Time.time; 
	}

	public void Show()
	{
		
	}

	public void Hide()
	{
		
	}

	void Remove()
	{
	}

	void OnDestroy()
	{
	}
}
