/*
 * Shows a localized string in the UGUI Text component on the same GameObject, looked up through
 * the LocManager singleton. Start, OnEnable, the setters and the private Localize and Reload all
 * rerun the lookup, so the text follows locID changes at once. A positive locID overrides locType,
 * "<br>" becomes a newline, and a null or empty result clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Linq.Expressions;



public class UGUILocText : MonoBehaviour
{
	public int locID;
	public LocKey locType;

	void Localize ()
	{ 
		Init();
	}

	void Start()
	{
		Init();

	}

	public void SetString(LocKey eLocType)
	{
		locID = (int)eLocType;
		Init ();
	}

	public void SetTextType(LocKey eLocType)
	{
		locID = (int)eLocType;
		Init ();
	}

	public void UpdateUIText()
	{
		string strString = string.Empty;

		if (locID > 0)
			strString = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
		else
			strString = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);

		if (strString != null && strString.Length > 0)
			GetComponent<Text>().text = strString.Replace ("<br>", "\n");
		else
			GetComponent<Text>().text = string.Empty;
	}

	void Reload()
	{
		Init();
	}

	void OnEnable()
	{
		Init();
	}

	public void Init()
	{ 
		string strString = string.Empty;

		// A locID of 0 or below falls back to locType, so a component with locID 0 shows the
		// string for its locType.
		if (locID > 0)
			strString = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
		else
			strString = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);

		// GetComponent<Text>() is called on every refresh, so a GameObject without a Text
		// component fails here.
		if (strString != null && strString.Length > 0)
			GetComponent<Text>().text = strString.Replace ("<br>", "\n");
		else
			GetComponent<Text>().text = string.Empty;
	}

	/// <summary>
	/// This overload stores the raw integer as locID, which is then cast to LocKey in Init.
	/// </summary>
	public void SetString(int cellID)
	{
		locID = cellID;
		Init ();
	}

	public void SetTextType(int cellID)
	{
		locID = cellID;
		Init ();
	}
}
