using UnityEngine;
using UnityEngine.UI;

// The acting player's countdown: the seconds left and a ring that empties.
public class UIGame4PlayerTimeCutdown : MonoBehaviour
{
    [SerializeField] private Image mProgressImage;
    [SerializeField] private Text mTimeText;
    private float mLeftTime;
    private int mTotalTime;

    public void Show(int usedTime, int totalTime)
    {
        mTotalTime = totalTime;
        mLeftTime = totalTime - usedTime;
        gameObject.SetActive(true);
        ShowLeftTime();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        mLeftTime -= Time.deltaTime;
        ShowLeftTime();
    }

    private void ShowLeftTime()
    {
        if (mLeftTime <= 0)
        {
            Hide();
            return;
        }
        mProgressImage.fillAmount = mLeftTime / mTotalTime;
        mTimeText.text = Mathf.CeilToInt(mLeftTime).ToString();
    }
}
