using Game12;
using UnityEngine;
using UnityEngine.EventSystems;

public class UIGame12TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IEventSystemHandler
{
	public delegate void press(int iCMChips);

	public int tableChips { get; set; }

	internal bool bSelfTableChip { get; set; }

	public press onTableChipsPress;

	public press onTableChipsExit;

	private bool bPressed;

	public void OnPointerUp(PointerEventData eventData)
	{
		bPressed = false;
		if (onTableChipsExit != null)
		{
			onTableChipsExit(tableChips);
		}
		if ((bool)UIGame12Root.GetInstance())
		{
			UIGame12Root.GetInstance().OnTableChipsExit();
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!bPressed)
		{
			if (onTableChipsPress != null)
			{
				onTableChipsPress(tableChips);
			}
			bPressed = true;
		}
		if ((bool)UIGame12Root.GetInstance())
		{
			Vector3 pos = default(Vector3);
			if (RectTransformUtility.ScreenPointToWorldPointInRectangle(((Component)base.transform.parent).gameObject.GetComponent<RectTransform>(), eventData.position, eventData.enterEventCamera, out pos))
			{
				UIGame12Root.GetInstance().OnTableChipsEnter(tableChips, false, bSelfTableChip, pos);
			}
		}
	}
}
