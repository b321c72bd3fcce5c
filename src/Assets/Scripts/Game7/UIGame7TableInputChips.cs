/*
 * Numeric keypad panel for entering a chip amount. Init wires the digit, delete, OK and close
 * buttons and must run before use, while OpenPage resets the amount to zero. Digits are appended
 * to a long value, delete drops the last digit, and the label shows the formatted amount, or
 * nothing for zero. OK hides the panel and passes a positive amount to onInputOk, or shows an
 * error tip when the amount is zero. Close hides the panel and passes 0 to onInputClose.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Game7
{
	public class UIGame7TableInputChips : MonoBehaviour
	{
		public delegate void InputOk_Delegate(long num);

		public InputOk_Delegate onInputOk;

		public InputOk_Delegate onInputClose;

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

		public void Init()
		{
			for (int i = 0; i < mNumberButton.Length; i++)
			{
				EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += HandNumberEvent;
			}
			mCloseBtn.onClick.AddListener(HandCloseEvent);
			mOkBtn.onClick.AddListener(HandOKEvent);
			mDeleteBtn.onClick.AddListener(HandDeleteEvent);
			mNumText.text = string.Empty;
		}

		public void OpenPage()
		{
			mNowNum = 0L;
			SetNumShow();
		}

		private void HandNumberEvent(GameObject go, PointerEventData eventData)
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CLICK2));
			// The limit is checked on the displayed text from GetMoneyStr, not on a count of
			// digits.
			if (mNumText.text.Length < 18)
			{
				// The pressed button's GameObject name is the digit, so each digit button must be
				// named with a parseable number.
				int num = int.Parse(go.name);
				// For example, with 12 entered, pressing 5 gives 12 * 10 + 5 = 125.
				mNowNum = mNowNum * 10 + num;
				SetNumShow();
			}
		}

		private void SetNumShow()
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

		private void HandOKEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CLICK2));
			if (mNowNum > 0)
			{
				// The panel is hidden before the callback runs.
				base.gameObject.SetActive(false);
				if (onInputOk != null)
				{
					onInputOk(mNowNum);
				}
			}
			else
			{
				UIGame7Root.Instance.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_INPUT_ERROR), 2f);
			}
		}

		private void HandDeleteEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CLICK2));
			// Integer division drops the last digit, so 125 becomes 12, and 0 stays 0, which shows
			// as an empty label.
			mNowNum = mNowNum / 10;
			SetNumShow();
		}

		private void HandCloseEvent()
		{
			LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(Gm_Res.Audio.ROULETTE_CLICK2));
			base.gameObject.SetActive(false);
			if (onInputClose != null)
			{
				onInputClose(0L);
			}
		}

		private void Update()
		{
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

		private void Start()
		{
		}
	}
}
