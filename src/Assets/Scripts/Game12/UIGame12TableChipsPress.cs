/*
 * Turns pointer presses on a table chip into callbacks carrying ChipsIndex and into calls on the
 * UIGame12Root singleton. Pointer down fires onTableChipsPress once until the next release, then
 * projects the pointer onto the parent's rectangle and reports an enter with that world point.
 * Pointer up clears the flag, fires onTableChipsExit and tells the root to exit.
 */
using Game12;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGame12TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	public delegate void PressDelegate(int index);

	public int ChipsIndex { get; set; }

	internal bool bSelfTableChip { get; set; }

	public PressDelegate onTableChipsPress;

	public PressDelegate onTableChipsExit;

	private bool bPressed;

	public void OnPointerUp(PointerEventData eventData)
	{
		bPressed = false;
		if (onTableChipsExit != null)
		{
			onTableChipsExit(ChipsIndex);
		}
		if (UIGame12Root.GetInstance())
		{
			UIGame12Root.GetInstance().OnTableChipsExit();
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		// bPressed stops repeated press callbacks until OnPointerUp resets it.
		if (!bPressed)
		{
			if (onTableChipsPress != null)
			{
				onTableChipsPress(ChipsIndex);
			}
			bPressed = true;
		}
		if (UIGame12Root.GetInstance())
		{
			Vector3 pos = default(Vector3);
			// If the screen point cannot be projected onto the parent's rect plane, no enter call
			// is made.
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(base.transform.parent.gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out pos))
			{
				UIGame12Root.GetInstance().OnTableChipsEnter(ChipsIndex, false, bSelfTableChip, pos);
			}
		}
	}
}
