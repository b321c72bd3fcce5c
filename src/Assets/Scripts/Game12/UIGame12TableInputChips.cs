/*
 * A numeric keypad panel builds a long amount digit by digit, then hands it out through onInputOk
 * or signals a cancel through onInputClose with 0. Init must run first, because it wires the digit
 * buttons through EventTriggerListener and the close, ok and delete buttons. OnDestroy removes
 * that wiring. Every change to mNowNum goes through UpdateInputText, which shows an empty text for
 * zero and the money string otherwise.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game12
{
	public class UIGame12TableInputChips : MonoBehaviour
	{
		public delegate void onEvent(long num);

		public onEvent onInputOk;

		public onEvent onInputClose;

		[SerializeField]
		private Button mCloseBtn;

		[SerializeField]
		private Button mOkBtn;

		[SerializeField]
		private Button mDeleteBtn;

		[SerializeField]
		private Button[] mNumberButton;

		[SerializeField]
		private Text mNumText;

		private long mNowNum;

		private void CloseEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.OGLOK_CLICK));
			base.gameObject.SetActive(false);
			if (onInputClose != null)
			{
				onInputClose(0L);
			}
		}

		public void Init()
		{
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += InputNumber;
			}
			mCloseBtn.onClick.AddListener(CloseEvent);
			mOkBtn.onClick.AddListener(OkEvent);
			mDeleteBtn.onClick.AddListener(DeleteEvent);
			mNumText.text = string.Empty;
		}

		private void OkEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.OGLOK_CLICK));
			// Zero is rejected with a two-second prompt and the panel stays open. Only a positive
			// amount hides the panel and is reported.
			if (mNowNum > 0)
			{
				base.gameObject.SetActive(false);
				if (onInputOk != null)
				{
					onInputOk(mNowNum);
				}
			}
			else
			{
				UIGame12Root.GetInstance().ShowPrompt(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME12_PROMPT_INPUT_ERROR), 2f);
			}
		}

		private void OnDestroy()
		{
			mCloseBtn.onClick.RemoveAllListeners();
			mOkBtn.onClick.RemoveAllListeners();
			mDeleteBtn.onClick.RemoveAllListeners();
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(mNumberButton[i].gameObject).onClick = null;
			}
			onInputOk = null;
			onInputClose = null;
			mCloseBtn = null;
			mOkBtn = null;
			mDeleteBtn = null;
			mNumberButton = null;
			mNumText = null;
		}

		public void ResetNum()
		{
			mNowNum = 0L;
			UpdateInputText();
		}

		private void InputNumber(GameObject eventBtn, PointerEventData eventData)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.OGLOK_CLICK));
			// The 18-character cap counts the characters of the displayed text, not the digits in
			// mNowNum.
			if (mNumText.text.Length < 18)
			{
				// The digit comes from the button's GameObject name, which must parse as an int.
				// For example, with 12 entered, pressing "5" gives 12 * 10 + 5 = 125.
				int num = int.Parse(eventBtn.name);
				mNowNum = mNowNum * 10 + num;
				UpdateInputText();
			}
		}

		private void DeleteEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundConfigure.OGLOK_CLICK));
			// Integer division drops the last digit, so 125 becomes 12, and 0 stays 0.
			mNowNum /= 10L;
			UpdateInputText();
		}

		private void UpdateInputText()
		{
			if (mNowNum == 0L)
			{
				mNumText.text = string.Empty;
			}
			else
			{
				mNumText.text = GameHelper.GetMoneyStr(mNowNum);
			}
		}

		private void Start()
		{
		}

		private void Update()
		{
		}
	}
}
