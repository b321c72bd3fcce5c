/*
 * Shows one chat emotion entry. InitData looks up the sprite whose name matches the emoji name,
 * displays it and keeps that name. A click passes this item's GameObject and the stored name to
 * the owning chat page. The click listener is added on enable and removed on disable.
 */
using System.Collections.Generic;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

public class UIGame14ChatEmotionItem : MonoBehaviour
{
	[SerializeField]
	private Image mIconImage;

	[SerializeField]
	private Button mItemButton;

	public UIGame14ChatPage mFather;

	private List<Sprite> mEmotionLists = new List<Sprite>();

	private string mSpriteName;

	private void OnDestroy()
	{
		mIconImage = null;
		mItemButton = null;
	}

	private void OnEnable()
	{
		mItemButton.onClick.AddListener(OnClickItem);
	}

	private void OnDisable()
	{
		mItemButton.onClick.RemoveListener(OnClickItem);
	}

	private void OnClickItem()
	{
		// With no owning page assigned, clicks do nothing.
		if (mFather)
		{
			mFather.OnClickEmotionClose(base.gameObject, mSpriteName);
		}
	}

	private void Start()
	{
	}

	public void InitData(ChatEmojItem emoji, Sprite[] emojiLists)
	{
		string mEmojName = emoji.mEmojName;
		Sprite sprite = null;
		// Linear search by name; the first match wins.
		for (int i = 0; i < emojiLists.Length; i++)
		{
			if (emojiLists[i].name == mEmojName)
			{
				sprite = emojiLists[i];
				break;
			}
		}
		// The name is stored even with no matching sprite; the image then keeps its previous
		// sprite.
		mSpriteName = mEmojName;
		if (sprite)
		{
			mIconImage.sprite = sprite;
		}
	}
}
