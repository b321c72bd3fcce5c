/*
 * Holds the Game6 UI constants (tween durations, tip strings, prefab paths) and static helpers
 * that turn card data into display values. The history page path is worked out on each read from
 * LoginManager's vertical-mode flag. The card helpers take either packed card numbers or short
 * card codes and produce rank, index and color values or symbol strings for the views. Nothing
 * here keeps state beyond the static tables.
 */
using System;
using UnityEngine;

namespace Game6
{
	public class UIGame6Config : MonoBehaviour
	{
		// Fields
		public static readonly float TWEEN_JPTEXT_TIME = 0.5f;
		public static readonly float TWEEN_JAPPY_TIME_ALL = 9f;
		public static readonly float TWEEN_PLAY_TIME = 0.5f;
		public static readonly float TWEEN_COUNT_JUMP_TIME = 0.5f;
		public static readonly float TWEEN_FLASHING_TIME_IMG = 0.1f;
		public static readonly float TWEEN_FLASHING_TIME_TEXT = 0.2f;
		public static readonly float TWEEN_SHOWCARD_TIME = 0.15f;
		public static readonly float TWEEN_JAPPY_COUNT = 2f;
		public static readonly float TWEEN_BUTTON_FLY_TIME = 1f;
		public static readonly float TWEEN_SELECT_WAIT_TIME = 0.4f;
		public static readonly string TIPS_NO_LEAVE_CHIPS = "The game is not over yet or There are still chips not taken out";
		public static readonly string TIPS_DAY_FIRST_IN_ROOM = "Cash/Chips: 10/1 in this room";
		public static readonly string S_GAME6_TIPSPAGE = "Prefabs/Game6/Game6TipsPage";
		public static readonly string S_GAME6_EDITFULPAGE = "Prefabs/Game6/Game6EditFULPage";
		public static readonly string S_GAME6_CHIPSPAGE = "Prefabs/Game6/Game6BuyChipsPage";
		public static readonly string S_GAME6_TISHIPAGE = "Prefabs/Game6/Game6TishiPage";
		public static readonly string S_GAME6_RULERPAGE = "Prefabs/Game6/Game6RulesPage";
		/// <summary>
		/// This static initializer reads S_GAME6_HISTORYPAGE once when the type is initialized, so
		/// the array keeps whichever path the vertical-mode flag gave at that moment even if the
		/// mode changes later.
		/// </summary>
		public static string[] S_GAME6_PREFABS = new string[] { S_GAME6_TIPSPAGE, S_GAME6_EDITFULPAGE, S_GAME6_CHIPSPAGE, S_GAME6_HISTORYPAGE, S_GAME6_TISHIPAGE, S_GAME6_RULERPAGE };
		/// <summary>
		/// Index order matters to GetPokerString: 0 is diamonds, 1 hearts, 2 clubs, 3 spades.
		/// </summary>
		public static string[] CARD_TYPE_SHOW = new string[] { "♦", "♥", "♣", "♠" };

		// Properties
		public static string S_GAME6_HISTORYPAGE
		{
			get
			{
				if (LoginManager.IsVerticalMode)
				{
					return "Prefabs/Special/Game6HistoryPageVertical";
				}
				return "Prefabs/Game6/Game6HistoryPage";
			}
		}

		public delegate void CountJumpDelegate();

		/// <summary>
		/// Values are read in bands of 16: 1–13, 17–29, 33–45 and 49–61 give a rank equal to the
		/// value minus 0, 16, 32 or 48, so 35 yields rank 3, index 1 and blue. 65 and 66 are single
		/// cases with rank -1. Every other value, including 14–16 and 0, returns -1, -1 and white.
		/// </summary>
		public static void GetSportModeImage(int nPokerValue, out int nRetValue, out int nRetManIndex, out Color tRetBkColor)
		{
			if (nPokerValue >= 1 && nPokerValue <= 13)
			{
				nRetValue = nPokerValue;
				nRetManIndex = 2;
				tRetBkColor = Color.red;
			}
			else if (nPokerValue >= 17 && nPokerValue <= 29)
			{
				nRetValue = nPokerValue - 16;
				nRetManIndex = 4;
				tRetBkColor = Color.red;
			}
			else if (nPokerValue >= 33 && nPokerValue <= 45)
			{
				nRetValue = nPokerValue - 32;
				nRetManIndex = 1;
				tRetBkColor = Color.blue;
			}
			else if (nPokerValue >= 49 && nPokerValue <= 61)
			{
				nRetValue = nPokerValue - 48;
				nRetManIndex = 3;
				tRetBkColor = Color.blue;
			}
			else if (nPokerValue == 65)
			{
				nRetValue = -1;
				nRetManIndex = 6;
				tRetBkColor = Color.white;
			}
			else if (nPokerValue == 66)
			{
				nRetValue = -1;
				nRetManIndex = 5;
				tRetBkColor = Color.white;
			}
			else
			{
				nRetValue = -1;
				nRetManIndex = -1;
				tRetBkColor = Color.white;
			}
		}

		/// <summary>
		/// A non-empty code ending in H, C, D or S becomes its suit symbol plus its first
		/// character, because Remove(1) keeps only one character. For example, {"KH", "0S"} builds
		/// "♥K-♠0-". Codes with no suit letter are copied unchanged, and null or empty entries are
		/// skipped.
		/// </summary>
		public static string GetPokerString(string[] m_arrCards)
		{
			string result = string.Empty;
			if (m_arrCards == null)
			{
				return string.Empty;
			}
			for (int i = 0; i < m_arrCards.Length; i++)
			{
				if (string.IsNullOrEmpty(m_arrCards[i]))
				{
					continue;
				}
				if (m_arrCards[i].EndsWith("H"))
				{
					result = result + CARD_TYPE_SHOW[1] + m_arrCards[i].Remove(1) + "-";
				}
				else if (m_arrCards[i].EndsWith("C"))
				{
					result = result + CARD_TYPE_SHOW[2] + m_arrCards[i].Remove(1) + "-";
				}
				else if (m_arrCards[i].EndsWith("D"))
				{
					result = result + CARD_TYPE_SHOW[0] + m_arrCards[i].Remove(1) + "-";
				}
				else if (m_arrCards[i].EndsWith("S"))
				{
					result = result + CARD_TYPE_SHOW[3] + m_arrCards[i].Remove(1) + "-";
				}
				else
				{
					result = result + m_arrCards[i] + "-";
				}
			}
			// Every "0" in the joined string is widened to "10", so "♠0" shows as "♠10"; zeros
			// inside copied codes are widened too.
			result = result.Replace("0", "10");
			// Removes the trailing separator; a null array or one holding only empty entries
			// yields an empty string.
			result = result.TrimEnd(new char[] { '-' });
			return result;
		}

		internal static string GetPeriodeStr(int nPeriode)
		{
			// Zero gives an empty label; for example, 5 gives "P :5".
			return nPeriode == 0 ? string.Empty : "P :" + nPeriode.ToString();
		}
	}
}
