using Big2Proto;
using FenbeNex;
using UnityEngine;
using UnityEngine.UI;

// The Big2 table's chat page: one button per emotion; a click sends that emotion to the table and closes the page.
public class UIGame14ChatPage : MonoBehaviour
{
	[SerializeField]
	private UIGame14ChatEmotionItem mItemTemplate;

	[SerializeField]
	private Transform mContent;

	[SerializeField]
	private Button mCloseButton;

	private void Start()
	{
		mCloseButton.onClick.AddListener(Close);
		Sprite[] emotions = UIGame14Root.GetInstance().mEmotionSprites;
		for (int i = 0; i < emotions.Length; i++)
		{
			// One button per sprite in mEmotionSprites, built once in Start.
			UIGame14ChatEmotionItem item = Object.Instantiate(mItemTemplate, mContent);
			item.name = emotions[i].name;
			// The copy is activated explicitly because it keeps the template's active state.
			item.gameObject.SetActive(true);
			item.mFather = this;
			item.InitData(new ChatEmojItem { mEmojName = emotions[i].name }, emotions);
		}
	}

	public void OnClickEmotionClose(GameObject item, string spriteName)
	{
		CS_SUBS_CHAT chat = new CS_SUBS_CHAT();
		chat.isEmo = true;
		chat.key = spriteName;
		// The emotion travels as the sprite name. chat.key is empty if mSpriteName was never set.
		UIManager.SendGameMessage(MessageCmd.CMD_GAME_MESSAGE, "14", SUBCMD.CHAT, JsonUtility.ToJson(chat));
		Close();
	}

	private void Close()
	{
		UIManager.HideUI("UIGame14ChatPage");
	}
}

namespace FenbeNex
{
	// One emotion of the chat page.
	public class ChatEmojItem
	{
		public string mEmojName;
	}
}
