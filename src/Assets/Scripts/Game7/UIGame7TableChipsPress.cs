using UnityEngine;
using UnityEngine.EventSystems;
public class UIGame7TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	public delegate void ChipsPress_Delegate(int index);

	public ChipsPress_Delegate onTableChipsPress;

	public ChipsPress_Delegate onTableChipsExit;

	private bool mIsPressed;

	public int ChipsIndex { get; set; }

	internal bool FirstFlag { get; set; }

	internal bool SecondFlag { get; set; }

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!mIsPressed)
		{
			if (onTableChipsPress != null)
			{
				onTableChipsPress(ChipsIndex);
			}
			mIsPressed = true;
		}
		if ((bool)Game7.UIGame7Root.Instance)
		{
			Vector3 position = default(Vector3);
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out position))
			{
				Game7.UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(ChipsIndex, FirstFlag, SecondFlag, position);
			}
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		mIsPressed = false;
		if (onTableChipsExit != null)
		{
			onTableChipsExit(ChipsIndex);
		}
		if ((bool)Game7.UIGame7Root.Instance)
		{
			Game7.UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
		}
	}
}
