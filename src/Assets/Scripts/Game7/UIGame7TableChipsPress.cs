/*
 * Relays pointer presses on a table chip spot. The first pointer down fires onTableChipsPress with
 * ChipsIndex, and mIsPressed stops further downs from firing it again until an up. When the Game7
 * root exists, each down also asks it to open a float box at the press point. An up clears the
 * flag, fires onTableChipsExit and closes that box.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class UIGame7TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	public delegate void ChipsPress_Delegate(int index);

	public ChipsPress_Delegate onTableChipsPress;

	public ChipsPress_Delegate onTableChipsExit;

	private bool mIsPressed;

	public int ChipsIndex { get; set; }

	internal bool IsExternal { get; set; }

	internal bool IsVertical { get; set; }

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
		if (Game7.UIGame7Root.Instance)
		{
			Vector3 position = default(Vector3);
			// The screen point is projected onto the parent's rect plane; if that projection
			// fails, no float box is opened.
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out position))
			{
				Game7.UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(ChipsIndex, IsExternal, IsVertical, position);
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
		if (Game7.UIGame7Root.Instance)
		{
			Game7.UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
		}
	}
}
