using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame30LocText : MonoBehaviour
{
	// Fields
	public int locID;
	public eLocIdx locType;

	private void OnEnable()
	{
		UpdateText();
	}

	private void Start()
	{
		UpdateText();
	}

	public void SetLocID(int kid)
	{
		locID = kid;
		UpdateText();
	}

	public void UpdateText()
	{
		string text = string.Empty;
		if (locID > 0)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText((eLocIdx)locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
		}
		if (text != null && text.Length > 0)
		{
			GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			GetComponent<Text>().text = string.Empty;
		}
	}

	public void SetLocIDWithType(eLocIdx kidx)
	{
		locID = (int)kidx;
		UpdateText();
	}
}
