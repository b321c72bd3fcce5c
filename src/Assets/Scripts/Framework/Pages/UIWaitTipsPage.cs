using UnityEngine;

public class UIWaitTipsPage : MonoBehaviour
{
    private float mStartPlayTime;

    // Use this for initialization
    void Start()
    {
        mStartPlayTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Closes itself 8 seconds after Start, so this page never stays up longer than that.
        if (Time.time - mStartPlayTime > 8)
        {
            UIManager.HideUI(UIManager.UIPageType_Loading);
        }
    }

    void OnEnable()
    {

    }

    void OnDisable ()
    {
		
	}
	
	void OnDestroy ()
    {
		
	}

    public void InitData()
    {
        
    }
}
