/*
 * Shows localized text from LocManager in the sibling UI Text, refreshing on enable, on start and
 * whenever the key is set; a positive locID takes precedence over the serialized locType.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame30LocText : MonoBehaviour
{
	// Fields
	public int locID;
	public LocKey locType;

	private void OnEnable()
	{
		UpdateContent();
	}

	private void Start()
	{
		UpdateContent();
	}

	public void SetLocID(int kid)
	{
		locID = kid;
		UpdateContent();
	}

	public void UpdateContent()
	{
		string text = string.Empty;
		if (locID > 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (text != null && text.Length > 0)
		{
			// Each <br> tag becomes a newline; a null or empty lookup clears the Text instead.
			GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<Text>().text = string.Empty;
		}
	}

	public void SetLocIDWithType(LocKey kidx)
	{
		locID = (int)kidx;
		UpdateContent();
	}
}
