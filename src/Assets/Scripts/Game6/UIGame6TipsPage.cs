/*
 * Shows a short-lived tip. OpenTipsPage sets the text, widens the background image to fit it and
 * tweens the image's vertical scale up to 1. Update hides the page through UIManager once more
 * than mCloseCD seconds have passed since Start.
 */
using UnityEngine;
using UnityEngine.UI;  
using DG.Tweening;

namespace Game6
{
	/// <summary>  
	/// 提示界面
	/// </summary>  
	public class UIGame6TipsPage : UIGame6DialogBase
	{
		[SerializeField] private Text    mContentText;    // 提示内容文本
		[SerializeField] private Image   mContentImage;    // 上下文本

		private float mStartPlayTime = 0;
		private float mCloseCD       = 2;

		private int mInitialLength = 140; // 按钮文本初始长度

		private new void OnDestroy()
		{
			base.OnDestroy();
			mContentText  = null;
			mContentImage = null;
		}

		private new void Start()
		{
			base.Start();
			mStartPlayTime = Time.time;
		}

		private void Update()
		{
			if (Time.time - mStartPlayTime > mCloseCD)
			{
				UIManager.HideUI(UIGame6Config.S_GAME6_TIPSPAGE);
			}
		}

		/// <summary>  
		/// 打开提示页面
		/// </summary>  
		public void OpenTipsPage(string content)
		{
			mContentText.text = content;
			// The width follows the text's preferred width plus a fixed margin, and the height is
			// kept. For example, a preferred width of 200 gives an image width of 340.
			mContentImage.rectTransform.sizeDelta = new Vector2(mContentText.preferredWidth + mInitialLength, mContentImage.rectTransform.sizeDelta.y);

			// Tween 执行动效，提示出现动作
			mContentImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad);
		}
	}
}
