/*
 * Shows a short tip whose image scales in vertically, and hides the tips page once mCloseCD
 * seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UITipsPage : MonoBehaviour
{

    [SerializeField]
    private Text mContentText;

    [SerializeField]
    private Image mContentImage;

    private float mStartPlayTime;

    private float mCloseCD = 1.0f;

    void Start()
    {
        mStartPlayTime = Time.time;
    }

    void OnEnable()
    {

    }

    void Update()
    {
        if (Time.time - mStartPlayTime > mCloseCD)
        {
            UIManager.HideUI(UIManager.GetTipsPageType());
        }
    }

    /// <summary>
    /// Sets the text and lifetime, then tweens the image's Y scale to 1 over 0.25 seconds.
    /// </summary>
    public void OpenTipsPage(string content, float closeCD = 1.0f)
    {
        mContentText.text = content;
        mCloseCD = closeCD;

        mContentImage.rectTransform.DOScaleY(1, 0.25f).SetEase(Ease.OutQuad).OnComplete(delegate () { });

        Debug.LogError("OpenTipsPage:" + content + closeCD);
    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {
        mContentText = null;
        mContentImage = null;
    }
}
