/*
 * Base class for Game6 dialogs that turns the child named "Root" to match the screen orientation
 * from UIGame6PositionChange: 0° for horizontal and 90° for any other orientation. Start sets the
 * angle at once and subscribes to the whirl event, which animates later turns with DOTween.
 * OnDestroy unsubscribes and finishes any running tween.
 */
using UnityEngine;
using DG.Tweening;

namespace Game6
{
	public class UIGame6DialogBase : MonoBehaviour
	{
		// Fields
		private Tween mRotateTweenBase;

		protected void Start()
		{
			WhirlRoot(false);
			LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent += OnUIWhirlEvent;
		}

		protected void OnDestroy()
		{
			LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent -= OnUIWhirlEvent;
			StopTween();
		}

		private void StopTween()
		{
			if (mRotateTweenBase != null)
			{
				// Kill(true) completes the tween before killing it, so Root ends at the target
				// angle instead of stopping partway.
				mRotateTweenBase.Kill(true);
				mRotateTweenBase = null;
			}
		}

		protected void WhirlRoot(bool bTween)
		{
			StopTween();
			if (this != null)
			{
				GameObject root = transform.Find("Root").gameObject;
				float angle = LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen ? 0 : 90;
				if (!bTween)
				{
					root.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0f, 0f, angle);
				}
				else
				{
					mRotateTweenBase = root.transform.DOLocalRotate(new Vector3(0f, 0f, angle), LMMonoSingleton<UIGame6PositionChange>.GetInstance().DotweenTime, RotateMode.Fast);
				}
			}
		}

		private void OnUIWhirlEvent()
		{
			WhirlRoot(true);
		}
	}
}
