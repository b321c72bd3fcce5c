/*
 * Drives a three-page rules panel. Start wires four navigation buttons and a close button to
 * handlers, and OnDestroy removes the same listeners. Each navigation handler passes a set of page
 * flags to SetPgAct, which plays the click sound and toggles the three page objects. Close plays
 * the click sound and asks UIManager to hide this panel by its config key.
 */
using UnityEngine;
using UnityEngine.UI;  

namespace Game6
{
	/// <summary>  
	/// 玩法界面
	/// </summary>  
	public class UIGame6RulesPage : MonoBehaviour
	{
		[SerializeField] private Button mPage1RightBtn;  // 页1到页2的按钮
		[SerializeField] private Button mPage2LeftBtn;   // 页2到页1的按钮
		[SerializeField] private Button mPage2RightBtn;  // 页2到页3的按钮
		[SerializeField] private Button mPage3LeftBtn;   // 页3到页2的按钮

		[SerializeField] private Button mCloseButton;    // 关闭按钮

		[SerializeField] private GameObject mPg1; // 页面1
		[SerializeField] private GameObject mPg2; // 页面2
		[SerializeField] private GameObject mPg3; // 页面3


		private void P2ToP3()
		{
			SetPgAct(false, false, true, false);
		}

		/// <summary>  
		/// OnDestroy  
		/// </summary>  
		private void OnDestroy()
		{
			// Removes exactly the delegates added in Start, so the buttons keep no handlers
			// pointing at this destroyed component.
			mPage1RightBtn.onClick.RemoveListener(P1ToP2);
			mPage2LeftBtn.onClick.RemoveListener(P2ToP1);
			mPage2RightBtn.onClick.RemoveListener(P2ToP3);
			mPage3LeftBtn.onClick.RemoveListener(P3ToP2);
			mCloseButton.onClick.RemoveListener(Close);
		}

		private void P1ToP2()
		{
			SetPgAct(false, true, false, false);
		}

		/// <summary>  
		/// Start  
		/// </summary>  
		private void Start()
		{
			mPage1RightBtn.onClick.AddListener(P1ToP2);
			mPage2LeftBtn.onClick.AddListener(P2ToP1);
			mPage2RightBtn.onClick.AddListener(P2ToP3);
			mPage3LeftBtn.onClick.AddListener(P3ToP2);
			mCloseButton.onClick.AddListener(Close);
		}

		private void P4ToP3()
		{
			SetPgAct(false, false, true, false);
		}

		private void Close()
		{
			SoundManager.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);
			UIManager.HideUI(UIGame6Config.S_GAME6_RULERPAGE);
		}

		private void P3ToP2()
		{
			SetPgAct(false, true, false, false);
		}
		private void P2ToP1()
		{
			SetPgAct(true, false, false, false);
		}

		/// <summary>
		/// Every page change goes through here, so the click sound plays once per navigation. Only
		/// the first three flags are applied to page objects.
		/// </summary>
		void SetPgAct(bool pg1,bool pg2,bool pg3,bool pg4)
		{
			SoundManager.GetInstance().PlaySoundByKey(PokerSound.SevenPoker_CLICK);
			mPg1.SetActive(pg1);
			mPg2.SetActive(pg2);
			mPg3.SetActive(pg3);
		}

		private void P3ToP4()
		{
			SetPgAct(false, false, false, true);
		}
	}
}
