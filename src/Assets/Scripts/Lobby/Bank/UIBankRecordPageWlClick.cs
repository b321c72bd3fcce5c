/*
 * Handles a click on a bank record row by reading the sibling "time" label, playing a button sound
 * and asking LobbyManager to query records for that label's first word. The page type, set
 * beforehand through SetPageType or AssignPageType, chooses which command code is sent.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

internal sealed class UIBankRecordPageWlClick : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	private UIBankRecordPageWlClick.PageType pageType;

	internal void SetPageType(UIBankRecordPageWlClick.PageType type)
	{
		this.pageType = type;
	}

	public void OnPointerClick(PointerEventData pointerEventData)
	{
		// Clicks with no entered object do nothing.
		if (pointerEventData.pointerEnter != null)
		{
			string text = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;
			LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
			// Keeps the text before the first space, so a label without a space is passed whole.
			text = text.Split(new char[]
			{
				' '
			})[0];
			switch (this.pageType)
			{
			case UIBankRecordPageWlClick.PageType.Lobby:
				LMMonoSingleton<LobbyManager>.GetInstance().QueryRecordDay((int)MessageCmd.CMD_QUERY_BANK_RECORD_DAY, text, 1);
				break;
			case UIBankRecordPageWlClick.PageType.NumberGame:
				Debug.Log("cur is number game 。。。。 ");
				// This page type sends the literal code 88 rather than the bank record day
				// command.
				LMMonoSingleton<LobbyManager>.GetInstance().QueryRecordDay(88, text, 1);
				break;
			}
		}
	}

	internal void AssignPageType(UIBankRecordPageWlClick.PageType type)
	{
		SetPageType(type);
	}

	public void HandlePointerClick(PointerEventData pointerEventData)
	{
		OnPointerClick(pointerEventData);
	}

	internal enum PageType
	{
		Lobby,
		NumberGame
	}
}
