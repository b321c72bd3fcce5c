/*
 * Keeps one player's hand as integers of suit digit times 100 plus rank, draws it into two
 * mirrored hand views and up to six player-made groups, and treats aces and twos as ranking above
 * kings. Server cards come in through SetHandCards, PromptCards, CheckCanPlay and
 * RemovePlayedCards, which all use ConvertServerCard. SortHand and RefreshHandView lay out
 * originalCard and rebuild originalCopy, where aces and twos read as ranks 14 and 15. The Find
 * methods fill shared candidate dictionaries with hand positions, and the Select methods raise one
 * hand candidate or one group per call. The index, start and screenCard fields carry that paging
 * from one call to the next, and PromptCards resets them when the requested type or threshold
 * changes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardDataManager : MonoBehaviour
{
	/// <summary>
	/// Hand container. Its children named 1 to 13 are the card slots, and child order counts as
	/// hand position, because GetChild(i) is called with indices into originalCard.
	/// </summary>
	[SerializeField]
	private Transform cardNormal;

	/// <summary>
	/// Container of the group slots named 1 to 6. Each slot needs at least five children that have
	/// a back child, plus children named Image1 to Image5 for the card faces.
	/// </summary>
	[SerializeField]
	private Transform groupCard;

	private Vector3 firstCard = new Vector3(-342f, 0f, 0f);

	/// <summary>
	/// A single button does both grouping and ungrouping. CheckSelection swaps its sprite and
	/// label, and OnGroupButtonClick acts on the current SelectMode.
	/// </summary>
	[SerializeField]
	private Button groupBtn;

	/// <summary>
	/// img[0] is shown with the GROUP label and img[1] with the UNGROUP label.
	/// </summary>
	[SerializeField]
	private Sprite[] img;

	[SerializeField]
	private GameObject[] gruopButton;

	/// <summary>
	/// Second hand view. Every raise, lower, back toggle and sprite change made on cardNormal is
	/// repeated here, and groupCardS and groupBtnS mirror their counterparts in the same way.
	/// </summary>
	[SerializeField]
	private Transform cardNormalS;

	[SerializeField]
	private Transform groupCardS;

	[SerializeField]
	private Button groupBtnS;

	[SerializeField]
	private GameObject[] gruopButtonS;

	/// <summary>
	/// Cards still in the hand, each stored as suit digit times 100 plus rank 1 to 13; for example
	/// 307 is rank 7 of suit 3. A card's list position equals its slot position in both hand views.
	/// </summary>
	private List<int> originalCard = new List<int>();

	/// <summary>
	/// Copy of originalCard with ranks 1 and 2 raised to 14 and 15, so after SortHand it ascends by
	/// play strength. Every Find method reads this list and stores positions in it, and those
	/// positions match originalCard.
	/// </summary>
	private List<int> originalCopy = new List<int>();

	/// <summary>
	/// Positions in originalCard of the raised hand cards, not card values.
	/// </summary>
	[HideInInspector]
	public List<int> cardIndex = new List<int>();

	/// <summary>
	/// Groups keyed 1 to Count with no gaps, because Ungroup shifts later groups down. Each group
	/// holds card values taken out of originalCard.
	/// </summary>
	[HideInInspector]
	public Dictionary<int, List<int>> cardGroup = new Dictionary<int, List<int>>();

	/// <summary>
	/// Candidate store shared by several searches: pairs, triples and four-card cores as lists of
	/// hand positions, or straight flushes. It also holds the triples half of a full-house search.
	/// </summary>
	private Dictionary<int, List<int>> lastCardType = new Dictionary<int, List<int>>();

	/// <summary>
	/// Shared scratch store. During a full-house search it holds pair positions keyed from 0;
	/// during a flush search it holds hand positions per suit, keyed 1 to 4. ResetSearch clears it
	/// between the two uses.
	/// </summary>
	private Dictionary<int, List<int>> fairType = new Dictionary<int, List<int>>();

	/// <summary>
	/// Five-card candidates, each a list of five hand positions, keyed from 0 in the order found.
	/// </summary>
	private Dictionary<int, List<int>> fiveCardType = new Dictionary<int, List<int>>();

	/// <summary>
	/// Previous play, converted to internal values and sorted by SortCards; PromptCards and
	/// CheckCanPlay rebuild it on every call.
	/// </summary>
	private List<int> acceptCard = new List<int>();

	/// <summary>
	/// Paging cursor into the current candidate store. -1 means nothing is chosen yet or the hand
	/// candidates have run out. -2 means the group scan has also run out, so the next prompt
	/// restarts at the first candidate.
	/// </summary>
	private int index = -1;

	/// <summary>
	/// Next group key the Select methods scan from, or -1 once the last group has been offered.
	/// FindStraightsFromAce and FindStraightsFromTwo also use it as the next rank they look for,
	/// which is why ResetIndex sets it to 1.
	/// </summary>
	private int start = 1;

	/// <summary>
	/// Length of the current run in CollectTriples, CollectFourOfAKinds and CollectStraights. It is
	/// set back to 1 when a run breaks or a scan reaches the end of the list.
	/// </summary>
	private int start2 = 1;

	/// <summary>
	/// Key of the raised group in cardGroup, or 0 when no group is raised.
	/// </summary>
	private int groupIndex = 0;

	/// <summary>
	/// Threshold value used by the previous PromptCards call; a different value forces a fresh
	/// search.
	/// </summary>
	private int lastNum = -1;

	/// <summary>
	/// Records whether the current selection came from hand cards or from a group, which decides
	/// whether the group button groups or ungroups.
	/// </summary>
	private enum SelectMode
	{
		normal = 0,
		group = 1
	}

	/// <summary>
	/// True once PromptCards has searched. While it stays true with the same type and threshold,
	/// the Find methods skip searching and only step through cached candidates. UpdateCardCopy also
	/// leaves originalCopy untouched so the cached positions stay valid.
	/// </summary>
	private bool screenCard = false;

	/// <summary>
	/// Set by the five-card, four-of-a-kind and full-house Select methods when hand and group
	/// candidates are used up; nothing in this class clears it.
	/// </summary>
	[HideInInspector]
	public bool isClickBth = false;

	/// <summary>
	/// Answer computed by CheckCanPlay.
	/// </summary>
	[HideInInspector]
	public bool isOutOfLastCard = false;

	/// <summary>
	/// Set true by PromptCards in check-only mode when a hand candidate or a group could beat the
	/// previous play, and also when the previous play is empty. Nothing in this class sets it back
	/// to false.
	/// </summary>
	[HideInInspector]
	public bool MThanL = false;

	private SelectMode type = SelectMode.normal;

	/// <summary>
	/// Play type of the previous PromptCards call; a different type forces a fresh search.
	/// </summary>
	private Big2CardType pType = Big2CardType.zero;

	/// <summary>
	/// Type of the current selection, as classified by CheckSelection or set by SelectSingle;
	/// CheckCanPlay compares it with the previous play's type.
	/// </summary>
	[HideInInspector]
	public Big2CardType handCType = Big2CardType.zero;

	/// <summary>
	/// Set in Awake and returned by GetInstance, which yields null until some instance has run
	/// Awake.
	/// </summary>
	private static CardDataManager _instence;

	/// <summary>
	/// Scratch list of hand positions for the run or window that the straight and flush collectors
	/// are building.
	/// </summary>
	private List<int> copy = new List<int>();

	/// <summary>
	/// Card value marked by SelectMustPlayCard. 0 means no card is marked; any other value makes
	/// the next call clear the mark instead of setting one.
	/// </summary>
	private int mustHCard = 0;

	/// <summary>
	/// Number of cards of one suit that CollectFlushes slides its window over.
	/// </summary>
	private int Length;

	/// <summary>
	/// Counts hand cards only; cards moved into groups are not included.
	/// </summary>
	public int CardCount
	{
		get
		{
			return originalCard.Count;
		}
	}

	public static CardDataManager GetInstance()
	{
		return _instence;
	}

	private void Awake()
	{
		_instence = this;
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Orders ascending by rank alone (value modulo 100) and ignores suit, so ranks 14 and 15 sort
	/// after kings.
	/// </summary>
	private static int CompareRank(int a, int b)
	{
		if (a % 100 > b % 100)
		{
			return 1;
		}
		if (a % 100 < b % 100)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Orders by descending whole value; CheckSelection applies it to hand positions.
	/// </summary>
	private static int CompareDescending(int a, int b)
	{
		if (a > b)
		{
			return -1;
		}
		if (a < b)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Returns -1 when a's rank exceeds b's, and 0 in every other case, including when b's rank is
	/// higher.
	/// </summary>
	private static int CompareRankDescending(int a, int b)
	{
		if (a % 100 > b % 100)
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Tests five cards for consecutive ranks, with the ace either low (A 2 3 4 5) or high (10 J Q
	/// K A), and leaves the caller's list sorted by rank. Example: 101,110,111,112,113 sorts with
	/// the ace first. Since the lowest rank is 1 and the highest 13, the ace moves to the end as
	/// 114, every gap is 1, and RestoreAces turns it back to 101. The list ends as
	/// 110,111,112,113,101 and the result is true.
	/// </summary>
	private bool Straight(List<int> cards)
	{
		// Any count other than five is not a straight, and the list is returned unsorted.
		if (cards.Count != 5)
		{
			return false;
		}
		// Sorts the caller's list in place, so a grouped card list passed in comes back reordered.
		cards.Sort(CompareRank);
		Debug.Log("排序后的数组为 ：" + cards[0] + cards[1] + cards[2] + cards[3] + cards[4]);
		// An ace together with a king can only be part of 10 J Q K A, so the ace is rotated to the
		// end with rank 14.
		if (cards[0] % 100 == 1 && cards[4] % 100 == 13)
		{
			int num = cards[0] + 13;
			for (int i = 0; i < 4; i++)
			{
				cards[i] = cards[i + 1];
			}
			cards[4] = num;
		}
		Debug.Log("如果是10JQKA ：" + cards[0] + cards[1] + cards[2] + cards[3] + cards[4]);
		// The chained equalities together with the final test require every gap between neighbours
		// to be exactly 1.
		if (Math.Abs(cards[4] % 100 - cards[3] % 100) == Math.Abs(cards[3] % 100 - cards[2] % 100) && Math.Abs(cards[3] % 100 - cards[2] % 100) == Math.Abs(cards[2] % 100 - cards[1] % 100) && Math.Abs(cards[2] % 100 - cards[1] % 100) == Math.Abs(cards[1] % 100 - cards[0] % 100) && Math.Abs(cards[1] % 100 - cards[0] % 100) == 1)
		{
			RestoreAces(cards);
			return true;
		}
		// On failure the ace shift is undone and the list is sorted again, so it ends ascending by
		// rank.
		RestoreAces(cards);
		cards.Sort(CompareRank);
		return false;
	}

	/// <summary>
	/// Expects five cards already sorted by rank, so either the first three and the last two share
	/// a rank, or the first two and the last three do. For example, 105,205,305,109,209 matches the
	/// first shape.
	/// </summary>
	private bool FullHouse(List<int> a)
	{
		if (a.Count != 5)
		{
			return false;
		}
		Debug.Log("当前是否是三代二 ：" + a[0] + a[1] + a[2] + a[3] + a[4]);
		if (a[2] % 100 == a[0] % 100)
		{
			if (a[2] % 100 == a[1] % 100 && a[3] % 100 == a[4] % 100)
			{
				Debug.Log("是三代二");
				return true;
			}
		}
		else if (a[2] % 100 == a[4] % 100 && a[2] % 100 == a[3] % 100 && a[1] % 100 == a[0] % 100)
		{
			Debug.Log("是三代二");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Besides returning the answer, records pair in handCType.
	/// </summary>
	private bool IsPair(List<int> a)
	{
		if (a.Count == 2 && a[0] % 100 == a[1] % 100)
		{
			handCType = Big2CardType.pair;
			Debug.Log("是对子");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Besides returning the answer, records triple in handCType.
	/// </summary>
	private bool IsTriple(List<int> a)
	{
		if (a.Count == 3 && a[0] % 100 == a[1] % 100 && a[2] % 100 == a[1] % 100)
		{
			handCType = Big2CardType.triple;
			Debug.Log("是三条");
			return true;
		}
		return false;
	}

	/// <summary>
	/// True only for exactly five cards whose suit digit (value divided by 100) is the same. Ranks
	/// are ignored, so values with ranks 14 and 15 work as well.
	/// </summary>
	private bool IsFlush(List<int> a)
	{
		bool result = false;
		if (a.Count == 5)
		{
			for (int i = 0; i < 4; i++)
			{
				if (a[i] / 100 == a[i + 1] / 100)
				{
					result = true;
				}
				else
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Expects five cards sorted by rank and accepts four equal ranks at either end, such as
	/// 104,204,304,404,111.
	/// </summary>
	private bool IsFourOfAKind(List<int> a)
	{
		if (a.Count != 5)
		{
			return false;
		}
		if (a[0] % 100 == a[2] % 100)
		{
			if (a[0] % 100 == a[1] % 100 && a[2] % 100 == a[3] % 100)
			{
				Debug.Log("四带一");
				return true;
			}
		}
		else if (a[4] % 100 == a[2] % 100 && a[4] % 100 == a[3] % 100 && a[1] % 100 == a[2] % 100)
		{
			Debug.Log("四带一");
			return true;
		}
		return false;
	}

	/// <summary>
	/// Undoes the +13 shift on the first five entries; any rank above 13, including a two raised to
	/// 15, drops back by 13.
	/// </summary>
	private void RestoreAces(List<int> a)
	{
		for (int i = 0; i < 5; i++)
		{
			if (a[i] % 100 > 13)
			{
				a[i] -= 13;
			}
		}
	}

	/// <summary>
	/// Puts the selection in group mode. Choosing a group other than the raised one classifies it
	/// through CheckSelection and stores its key; choosing the raised group again only clears
	/// groupIndex. It must run after ToggleGroupCard, which compares the group with the old
	/// groupIndex to decide whether to raise or lower it.
	/// </summary>
	public void SelectGroup(int group)
	{
		type = SelectMode.group;
		cardIndex.Clear();
		if (groupIndex == 0 || groupIndex != group)
		{
			CheckSelection(type, group.ToString());
			groupIndex = group;
		}
		else
		{
			groupIndex = 0;
		}
	}

	/// <summary>
	/// Group slot objects are named by their key, so the name parses to the group number.
	/// </summary>
	public void ToggleGroupCard(GameObject a)
	{
		int num = int.Parse(a.name);
		Debug.Log("当前组合卡组为:" + num + "当前的groupIndex" + groupIndex);
		// A group other than the raised one is lifted by 34 units and shows its backs in both
		// views. Clicking the raised group drops it and hides the group buttons.
		if (groupIndex == 0 || groupIndex != num)
		{
			Debug.Log("组合卡组抬起");
			groupCard.Find(num.ToString()).localPosition = new Vector3(groupCard.Find(num.ToString()).localPosition.x, 34f, 0f);
			groupCardS.Find(num.ToString()).localPosition = new Vector3(groupCardS.Find(num.ToString()).localPosition.x, 34f, 0f);
			SetGroupBacks(groupCard.Find(num.ToString()).gameObject, true);
			SetGroupBacks(groupCardS.Find(num.ToString()).gameObject, true);
		}
		else if (groupIndex == num)
		{
			Debug.Log("组合卡组放下");
			groupCard.Find(num.ToString()).localPosition = new Vector3(groupCard.Find(num.ToString()).localPosition.x, 0f, 0f);
			groupCardS.Find(num.ToString()).localPosition = new Vector3(groupCardS.Find(num.ToString()).localPosition.x, 0f, 0f);
			SetGroupBacks(groupCard.Find(num.ToString()).gameObject, false);
			SetGroupBacks(groupCardS.Find(num.ToString()).gameObject, false);
			groupBtn.gameObject.SetActive(false);
			groupBtnS.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Slot names are 1-based while cardIndex holds 0-based positions, hence the minus 1. Only the
	/// object passed in moves, and cardIndex itself is not changed here.
	/// </summary>
	public void ToggleNormalCard(GameObject a)
	{
		Debug.Log("点击原始卡组  要把组合卡组归零");
		if (!cardIndex.Contains(int.Parse(a.name) - 1))
		{
			Debug.Log("原始卡组抬起++++++++");
			a.transform.Find("back").gameObject.SetActive(true);
			a.transform.localPosition = new Vector3(a.transform.localPosition.x, 34f, 0f);
		}
		else
		{
			Debug.Log("原始卡组放下++++++++++++");
			a.transform.localPosition = new Vector3(a.transform.localPosition.x, 0f, 0f);
			a.transform.Find("back").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Lowers all six group slots and all thirteen hand slots in both views and hides every back,
	/// so every one of those slot names has to exist.
	/// </summary>
	public void ResetAllCardPositions()
	{
		for (int i = 1; i <= 6; i++)
		{
			groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 0f, 0f);
			SetGroupBacks(groupCard.Find(i.ToString()).gameObject, false);
			groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 0f, 0f);
			SetGroupBacks(groupCardS.Find(i.ToString()).gameObject, false);
		}
		for (int num = 1; num <= 13; num++)
		{
			cardNormal.Find(num.ToString()).localPosition = new Vector3(cardNormal.Find(num.ToString()).localPosition.x, 0f, 0f);
			cardNormal.Find(num + "/back").gameObject.SetActive(false);
			cardNormalS.Find(num.ToString()).localPosition = new Vector3(cardNormalS.Find(num.ToString()).localPosition.x, 0f, 0f);
			cardNormalS.Find(num + "/back").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Toggles the back object on the first five children of a group slot, whatever the group's
	/// size.
	/// </summary>
	private void SetGroupBacks(GameObject a, bool b)
	{
		for (int i = 0; i < 5; i++)
		{
			a.transform.GetChild(i).Find("back").gameObject.SetActive(b);
		}
	}

	/// <summary>
	/// Acts as GROUP or UNGROUP depending on the mode of the last selection. In normal mode the
	/// raised hand cards become a new group: RefreshGroupView reaches CreateGroup when the hand
	/// container is named CardNormal, and ShowHiddenCards then activates the new slot. In group
	/// mode the raised group goes back into the hand.
	/// </summary>
	public void OnGroupButtonClick()
	{
		screenCard = false;
		groupBtn.gameObject.SetActive(false);
		groupBtnS.gameObject.SetActive(false);
		// Lowering every card first ensures no card stays raised after the regrouping.
		ResetAllCardPositions();
		switch (type)
		{
		case SelectMode.normal:
			RefreshGroupView(cardNormal.gameObject, cardIndex);
			ShowHiddenCards(groupCard);
			LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(Big2Sound.BigTwo_Group);
			break;
		case SelectMode.group:
			Ungroup();
			LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(Big2Sound.BigTwo_UnGroup);
			break;
		}
	}

	/// <summary>
	/// Removes each value once from the hand, rebuilds originalCopy with aces and twos raised,
	/// clears the selection and redraws. RefreshHandView then calls UpdateCardCopy, which rebuilds
	/// the copy again when no prompt cache is active.
	/// </summary>
	private void RemoveCards(List<int> a)
	{
		for (int i = 0; i < a.Count; i++)
		{
			originalCard.Remove(a[i]);
		}
		originalCopy.Clear();
		for (int j = 0; j < originalCard.Count; j++)
		{
			originalCopy.Add(originalCard[j]);
		}
		for (int k = 0; k < originalCopy.Count; k++)
		{
			if (originalCopy[k] % 100 <= 2)
			{
				originalCopy[k] += 13;
			}
		}
		cardIndex.Clear();
		RefreshHandView(originalCard);
	}

	/// <summary>
	/// Clears the selection. While no prompt cache is active, it also rebuilds originalCopy from
	/// originalCard with ranks 1 and 2 raised by 13; for example 102 becomes 115 and 101 becomes
	/// 114.
	/// </summary>
	public void UpdateCardCopy()
	{
		cardIndex.Clear();
		if (!screenCard)
		{
			originalCopy.Clear();
			for (int i = 0; i < originalCard.Count; i++)
			{
				originalCopy.Add(originalCard[i]);
			}
			for (int j = 0; j < originalCopy.Count; j++)
			{
				if (originalCopy[j] % 100 <= 2)
				{
					originalCopy[j] += 13;
				}
			}
		}
	}

	/// <summary>
	/// Puts the paging cursors back to their starting values; FindStraightsFromAce needs start to
	/// be 1.
	/// </summary>
	public void ResetIndex()
	{
		index = -1;
		start = 1;
		start2 = 1;
	}

	/// <summary>
	/// Drops all cached candidates and clears screenCard, so the next Find call searches again.
	/// </summary>
	public void ResetSearch()
	{
		ResetIndex();
		screenCard = false;
		fairType.Clear();
		lastCardType.Clear();
		fiveCardType.Clear();
		copy.Clear();
	}

	/// <summary>
	/// Returns a code for each recognised shape of every five-card group: 4 straight flush, 0
	/// straight, 1 flush, 2 full house, 3 four of a kind. A straight flush therefore adds 4, 0 and
	/// 1. Straight sorts each group's list in place while testing it. Keys are read as 1 to Count,
	/// matching cardGroup's gap-free keys.
	/// </summary>
	public List<int> GetGroupFiveCardTypes()
	{
		int num = -1;
		List<int> list = new List<int>();
		if (cardGroup.Count > 0)
		{
			for (int i = 1; i <= cardGroup.Count; i++)
			{
				if (cardGroup[i].Count == 5)
				{
					if (Straight(cardGroup[i]) && IsFlush(cardGroup[i]))
					{
						num = 4;
						list.Add(num);
					}
					if (Straight(cardGroup[i]))
					{
						num = 0;
						list.Add(num);
					}
					if (IsFlush(cardGroup[i]))
					{
						num = 1;
						list.Add(num);
					}
					if (FullHouse(cardGroup[i]))
					{
						num = 2;
						list.Add(num);
					}
					if (IsFourOfAKind(cardGroup[i]))
					{
						num = 3;
						list.Add(num);
					}
				}
			}
		}
		return list;
	}

	/// <summary>
	/// Drops the raised group in both views and forgets it; groupIndex is cleared even when nothing
	/// was raised.
	/// </summary>
	public void LowerSelectedGroup()
	{
		if (groupIndex != 0)
		{
			groupCard.Find(groupIndex.ToString()).localPosition = new Vector3(groupCard.Find(groupIndex.ToString()).localPosition.x, 0f, 0f);
			SetGroupBacks(groupCard.Find(groupIndex.ToString()).gameObject, false);
			groupCardS.Find(groupIndex.ToString()).localPosition = new Vector3(groupCardS.Find(groupIndex.ToString()).localPosition.x, 0f, 0f);
			SetGroupBacks(groupCardS.Find(groupIndex.ToString()).gameObject, false);
		}
		groupIndex = 0;
	}

	/// <summary>
	/// Raised hand cards take priority, and their values are returned in cardIndex order. Otherwise
	/// the raised group's values are copied. Null means nothing is selected or the group is empty.
	/// </summary>
	public List<int> GetSelectedCards()
	{
		List<int> list = new List<int>();
		if (cardIndex.Count != 0)
		{
			foreach (int item in cardIndex)
			{
				list.Add(originalCard[item]);
			}
			return list;
		}
		if (groupIndex == 0)
		{
			return null;
		}
		for (int i = 0; i < cardGroup[groupIndex].Count; i++)
		{
			list.Add(cardGroup[groupIndex][i]);
		}
		if (list.Count == 0)
		{
			return null;
		}
		return list;
	}

	/// <summary>
	/// Takes hand positions, switches to normal mode and classifies them through CheckSelection;
	/// the cards are not raised here.
	/// </summary>
	public void SelectCards(List<int> a)
	{
		cardIndex.Clear();
		type = SelectMode.normal;
		for (int i = 0; i < a.Count; i++)
		{
			cardIndex.Add(a[i]);
		}
		CheckSelection(type);
	}

	public void ClearSelection()
	{
		cardIndex.Clear();
		groupIndex = 0;
	}

	/// <summary>
	/// Replaces the hand with the converted server cards and clears groups, selection and search
	/// caches. The view is not redrawn here, and values outside the known ranges are stored as -1.
	/// </summary>
	public void SetHandCards(List<int> a)
	{
		originalCard.Clear();
		ResetSearch();
		cardGroup.Clear();
		cardIndex.Clear();
		groupIndex = 0;
		for (int i = 0; i < a.Count; i++)
		{
			originalCard.Add(ConvertServerCard(a[i]));
		}
	}

	/// <summary>
	/// Maps server numbers, given in four blocks of thirteen, to suit times 100 plus rank. Example:
	/// 20 falls in 17 to 29, so rank 20-16=4 with suit 3 gives 304; 35 gives rank 3 in suit 2,
	/// which is 203. Numbers between or beyond the blocks log an error and return -1.
	/// </summary>
	public int ConvertServerCard(int a)
	{
		int num = 0;
		if (a >= 1 && a <= 13)
		{
			num = a;
			return num + 100;
		}
		if (a >= 17 && a <= 29)
		{
			num = a - 16;
			return num + 300;
		}
		if (a >= 33 && a <= 45)
		{
			num = a - 32;
			return num + 200;
		}
		if (a >= 49 && a <= 61)
		{
			num = a - 48;
			return num + 400;
		}
		Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + a);
		return -1;
	}

	/// <summary>
	/// Moves every card of the given rank to the end of originalCard and keeps the rest in order.
	/// The tens-digit test limits it to ranks below 10. SortHand calls it for rank 1 and then rank
	/// 2, so the hand ends with the aces followed by the twos.
	/// </summary>
	private void MoveRankToEnd(int rank)
	{
		for (int i = 0; i < originalCard.Count - 1; i++)
		{
			for (int j = 0; j < originalCard.Count - 1 - i; j++)
			{
				if (originalCard[j] % 100 == rank && originalCard[j] / 10 % 10 == 0)
				{
					int num = originalCard[j];
					// Shifts the following cards left by one and puts the moved card last.
					// Repeating the outer pass catches a card that slid into a position the inner
					// pass has already checked.
					for (int k = j; k < originalCard.Count - 1; k++)
					{
						originalCard[k] = originalCard[k + 1];
					}
					originalCard[originalCard.Count - 1] = num;
				}
			}
		}
	}

	/// <summary>
	/// Answers whether the hand holds any combination of the coded kind, using a threshold of 0: 4
	/// straight, 5 flush, 6 full house, 7 four of a kind, 8 straight flush. It resets the search
	/// first, so any prompt cache is lost, and any other code returns false.
	/// </summary>
	public bool HasCardType(int a)
	{
		ResetSearch();
		switch (a)
		{
		case 4:
			FindStraightCandidates(0);
			break;
		case 5:
			FindFlushes(0);
			break;
		case 6:
			FindFullHouses(0);
			break;
		case 7:
			FindFourOfAKinds(0);
			break;
		case 8:
			Debug.Log("进入同花顺判断");
			FindStraightFlushes(0);
			Debug.Log("当前有多少个同花顺" + lastCardType.Count);
			if (lastCardType.Count > 0)
			{
				return true;
			}
			return false;
		}
		if (fiveCardType.Count > 0)
		{
			Debug.Log("Type为" + a);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Pages through pairs that beat threshold a. Once results exist, each call moves index to the
	/// next pair; past the end it sets -1, so SelectPair falls back to the groups. A fresh search
	/// walks neighbouring positions i and num of originalCopy, which is sorted by rank, so equal
	/// ranks sit side by side.
	/// </summary>
	private void FindPairs(int a)
	{
		if (index > -1)
		{
			index++;
			if (index >= lastCardType.Count)
			{
				index = -1;
				return;
			}
		}
		Debug.Log("index" + index);
		// With a cache active, only paging happens; an index of -2, left by an exhausted group
		// scan, restarts at the first pair.
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		int num = 1;
		for (int i = 0; i < originalCopy.Count - 1; i++)
		{
			if (num >= originalCopy.Count)
			{
				num = originalCopy.Count - 1;
			}
			// A pair of the same rank as the threshold counts only when its second card has a
			// higher suit digit than the threshold card.
			if (originalCopy[i] % 100 == originalCopy[num] % 100 && originalCopy[num] % 100 == a % 100)
			{
				if (originalCopy[num] / 100 > a / 100)
				{
					List<int> list = new List<int>();
					index++;
					lastCardType.Add(index, list);
					lastCardType[index].Add(i);
					lastCardType[index].Add(num);
				}
			}
			else if (originalCopy[i] % 100 == originalCopy[num] % 100 && originalCopy[num] % 100 > a % 100)
			{
				// A pair of higher rank always counts. If the next card has the same rank too, i
				// steps back so the same first card pairs with it next; otherwise i jumps to num
				// and the scan continues after this pair. Example: rank 9 at positions 0 to 2
				// gives the pairs (0,1) and (0,2).
				List<int> list2 = new List<int>();
				index++;
				lastCardType.Add(index, list2);
				lastCardType[index].Add(i);
				lastCardType[index].Add(num);
				// Stops when the pair used the last card, so num+1 is never read past the end.
				if (num + 1 >= originalCopy.Count)
				{
					break;
				}
				if (originalCopy[i] % 100 == originalCopy[num + 1] % 100)
				{
					i--;
				}
				else
				{
					i = num - 1;
				}
			}
			num++;
		}
		// Points at the first pair; SelectPair still checks whether any pair was found.
		index = 0;
		Debug.Log(lastCardType.Count);
	}

	/// <summary>
	/// Walks suits a to 4 recursively. For each suit with at least five cards it emits windows of
	/// five positions, keyed from b, that share the first four cards and differ in the fifth.
	/// Example: suit positions 0,2,4,6,8,10 give {0,2,4,6,8} and {0,2,4,6,10}.
	/// </summary>
	private void CollectFlushes(int a, int b)
	{
		if (fairType.ContainsKey(a) && fairType[a].Count >= 5)
		{
			copy.Clear();
			Length = fairType[a].Count;
			// With six or more cards of the suit, a two (rank 15) is left out of the windows. The
			// sorted hand puts twos last, so shortening Length by one drops exactly that card.
			if (fairType[a].Count >= 6)
			{
				for (int i = 0; i < fairType[a].Count; i++)
				{
					if (originalCopy[fairType[a][i]] % 100 == 15)
					{
						Length = fairType[a].Count - 1;
						break;
					}
				}
			}
			for (int j = 0; j < Length; j++)
			{
				copy.Add(fairType[a][j]);
				if (copy.Count == 5)
				{
					List<int> list = new List<int>();
					fiveCardType.Add(b, list);
					fiveCardType[b].Add(copy[0]);
					fiveCardType[b].Add(copy[1]);
					fiveCardType[b].Add(copy[2]);
					fiveCardType[b].Add(copy[3]);
					fiveCardType[b].Add(copy[4]);
					b++;
					// Removing the fifth entry keeps the first four, so the next card forms the
					// next window.
					copy.RemoveAt(4);
				}
			}
		}
		// The recursion ends once suit 4 has been handled and suit 5, which is never present, has
		// been passed.
		if (a > 4)
		{
			return;
		}
		a++;
		CollectFlushes(a, b);
	}

	/// <summary>
	/// Pages through full houses whose triple beats threshold a; paging and cache handling follow
	/// FindPairs. A fresh search collects triples into lastCardType and all pairs into fairType,
	/// then joins each triple with each pair of another rank.
	/// </summary>
	private void FindFullHouses(int a)
	{
		if (index > -1)
		{
			index++;
			if (index >= fiveCardType.Count)
			{
				index = -1;
				return;
			}
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		CollectTriples(0, 1, a);
		FindPairIndices(0, 1);
		for (int i = 0; i < lastCardType.Count; i++)
		{
			for (int j = 0; j < fairType.Count; j++)
			{
				// Both collectors start every combination at the first card of its rank run, so an
				// equal first position means the pair shares the triple's rank, and that pair is
				// skipped.
				if (lastCardType[i][0] != fairType[j][0])
				{
					List<int> list = new List<int>();
					index++;
					fiveCardType.Add(index, list);
					fiveCardType[index].Add(lastCardType[i][0]);
					fiveCardType[index].Add(lastCardType[i][1]);
					fiveCardType[index].Add(lastCardType[i][2]);
					fiveCardType[index].Add(fairType[j][0]);
					fiveCardType[index].Add(fairType[j][1]);
				}
			}
		}
		index = 0;
	}

	/// <summary>
	/// Recursively pairs each card b with anchor a, the first card of its rank run in the sorted
	/// copy. Example: equal ranks at positions 3, 4 and 5 give (3,4) and (3,5). Keys continue from
	/// the current index, and at the end index is set back to -1 for the caller.
	/// </summary>
	private void FindPairIndices(int a, int b)
	{
		if (b >= originalCopy.Count)
		{
			index = -1;
			return;
		}
		if (originalCopy[a] % 100 == originalCopy[b] % 100)
		{
			List<int> list = new List<int>();
			index++;
			fairType.Add(index, list);
			fairType[index].Add(a);
			fairType[index].Add(b);
		}
		else
		{
			a = b;
		}
		FindPairIndices(a, b + 1);
	}

	/// <summary>
	/// Builds all straights with FindStraights and keeps in lastCardType, keyed from 0, those whose
	/// five cards share a suit. An active cache skips the search. index ends at -1 so that
	/// SelectStraightFlush picks the first result that beats the threshold.
	/// </summary>
	private void FindStraightFlushes(int a)
	{
		if (index > -1)
		{
			index++;
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			return;
		}
		FindStraights();
		List<int> list = new List<int>();
		for (int i = 0; i < fiveCardType.Count; i++)
		{
			for (int j = 0; j < fiveCardType[i].Count; j++)
			{
				list.Add(originalCopy[fiveCardType[i][j]]);
			}
			if (IsFlush(list))
			{
				// The first match lifts index from -1 to 0 before storing, and each store then
				// advances it to the next free key.
				if (index == -1)
				{
					index++;
				}
				// Stores the same list object that fiveCardType holds.
				lastCardType.Add(index, fiveCardType[i]);
				index++;
			}
			list.Clear();
		}
		index = -1;
	}

	/// <summary>
	/// Pages through four of a kinds above threshold a. A fresh search finds each four-card core
	/// and pairs it with every card of another rank as the fifth card, so one core in a 13-card
	/// hand yields nine candidates.
	/// </summary>
	private void FindFourOfAKinds(int a)
	{
		if (index > -1)
		{
			index++;
			if (index >= fiveCardType.Count)
			{
				index = -1;
				return;
			}
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		CollectFourOfAKinds(0, 1, a);
		for (int i = 0; i < lastCardType.Count; i++)
		{
			for (int j = 0; j < originalCopy.Count; j++)
			{
				if (originalCopy[lastCardType[i][0]] % 100 != originalCopy[j] % 100)
				{
					List<int> list = new List<int>();
					index++;
					fiveCardType.Add(index, list);
					fiveCardType[index].Add(lastCardType[i][0]);
					fiveCardType[index].Add(lastCardType[i][1]);
					fiveCardType[index].Add(lastCardType[i][2]);
					fiveCardType[index].Add(lastCardType[i][3]);
					fiveCardType[index].Add(j);
				}
			}
		}
		index = 0;
	}

	/// <summary>
	/// Acts on the card FindSingle chose. With the check-only flag set it only reports that a
	/// beating card exists; otherwise it selects the card and raises it in both views. It does not
	/// call CheckSelection, so handCType is set here directly.
	/// </summary>
	private void SelectSingle(bool a)
	{
		if (index != -1)
		{
			if (a)
			{
				MThanL = true;
				return;
			}
			cardIndex.Add(index);
			cardNormal.GetChild(index).localPosition = new Vector3(cardNormal.GetChild(index).localPosition.x, 34f, 0f);
			groupBtn.gameObject.SetActive(false);
			cardNormalS.GetChild(index).localPosition = new Vector3(cardNormalS.GetChild(index).localPosition.x, 34f, 0f);
			groupBtnS.gameObject.SetActive(false);
			handCType = Big2CardType.single;
		}
	}

	/// <summary>
	/// Pages through triples above threshold a in the same way that FindPairs pages through pairs.
	/// </summary>
	private void FindTriples(int a)
	{
		if (index > -1)
		{
			index++;
			if (index >= lastCardType.Count)
			{
				index = -1;
				return;
			}
		}
		Debug.Log("index" + index);
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			if (index == -2)
			{
				index = 0;
			}
			return;
		}
		CollectTriples(0, 1, a);
		index = 0;
		Debug.Log(lastCardType.Count);
	}

	/// <summary>
	/// Recursive scan of the sorted copy: a anchors the current rank run and start2 counts its
	/// length. When the third card of a run above the threshold rank arrives, positions a, a+1 and
	/// b are stored, and a fourth card stores (a, a+1, b) again with the new b. Example: rank 8 at
	/// positions 4 to 7 gives (4,5,6) and (4,5,7). A run at or below the threshold rank restarts at
	/// b.
	/// </summary>
	private void CollectTriples(int a, int b, int c)
	{
		if (b >= originalCopy.Count)
		{
			start2 = 1;
			index = -1;
			return;
		}
		if (originalCopy[a] % 100 == originalCopy[b] % 100 && originalCopy[b] % 100 > c % 100)
		{
			start2++;
			if (start2 >= 3)
			{
				List<int> list = new List<int>();
				index++;
				lastCardType.Add(index, list);
				lastCardType[index].Add(a);
				lastCardType[index].Add(a + 1);
				lastCardType[index].Add(b);
			}
		}
		else
		{
			start2 = 1;
			a = b;
		}
		CollectTriples(a, b + 1, c);
	}

	/// <summary>
	/// Same scan as CollectTriples, but it stores a, a+1, a+2 and b once a run above the threshold
	/// reaches four cards.
	/// </summary>
	private void CollectFourOfAKinds(int a, int b, int c)
	{
		if (b >= originalCopy.Count)
		{
			start2 = 1;
			index = -1;
			return;
		}
		if (originalCopy[a] % 100 == originalCopy[b] % 100 && originalCopy[b] % 100 > c % 100)
		{
			start2++;
			if (start2 >= 4)
			{
				List<int> list = new List<int>();
				index++;
				lastCardType.Add(index, list);
				lastCardType[index].Add(a);
				lastCardType[index].Add(a + 1);
				lastCardType[index].Add(a + 2);
				lastCardType[index].Add(b);
			}
		}
		else
		{
			start2 = 1;
			a = b;
		}
		CollectFourOfAKinds(a, b + 1, c);
	}

	/// <summary>
	/// Given the hand container, it creates a new group from positions b; given any other object,
	/// it re-lays out the group slots after a group was removed. Slot Count+1, vacated by the key
	/// shift in Ungroup, is hidden, and each later slot is placed left of the previous one by that
	/// group's width. Example: after a five-card group at x 0, the next main-view slot lands at
	/// 0-(5*21+70)+10 = -165 and the next second-view slot at 0-((5-2)*30+140) = -230.
	/// </summary>
	private void RefreshGroupView(GameObject a, List<int> b)
	{
		if (a.name == "CardNormal")
		{
			CreateGroup(b);
			return;
		}
		groupCard.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(false);
		groupCardS.Find((cardGroup.Count + 1).ToString()).gameObject.SetActive(false);
		foreach (int key in cardGroup.Keys)
		{
			GameObject gameObject = groupCard.Find(key.ToString()).gameObject;
			gameObject.SetActive(true);
			if (key > 1)
			{
				gameObject.transform.localPosition = new Vector3(groupCard.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 21 + 70) + 10f, 0f, 0f);
			}
			SetGroupImages(gameObject.transform, cardGroup[key]);
			GameObject gameObject2 = groupCardS.Find(key.ToString()).gameObject;
			gameObject2.SetActive(true);
			if (key > 1)
			{
				gameObject2.transform.localPosition = new Vector3(groupCardS.Find((key - 1).ToString()).localPosition.x - ((cardGroup[key - 1].Count - 2) * 30 + 140), 0f, 0f);
			}
			SetGroupImages(gameObject2.transform, cardGroup[key]);
		}
	}

	/// <summary>
	/// For the hand container, it reactivates hand slots up to the current card count. For the
	/// group container, it activates and positions only inactive slots and leaves visible ones
	/// where they are. In the second view the gap after a five-card group is 5*27+113 = 248.
	/// </summary>
	private void ShowHiddenCards(Transform a)
	{
		if (a.name == "CardNormal")
		{
			for (int i = 1; i <= originalCard.Count; i++)
			{
				if (!cardNormal.Find(i.ToString()).gameObject.activeSelf)
				{
					cardNormal.Find(i.ToString()).gameObject.SetActive(true);
					cardNormalS.Find(i.ToString()).gameObject.SetActive(true);
				}
			}
		}
		else
		{
			if (cardGroup.Count == 0)
			{
				return;
			}
			foreach (int key in cardGroup.Keys)
			{
				GameObject gameObject = groupCard.Find(key.ToString()).gameObject;
				if (!gameObject.activeSelf)
				{
					gameObject.SetActive(true);
					if (key > 1)
					{
						gameObject.transform.localPosition = new Vector3(groupCard.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 21 + 70) + 10f, 0f, 0f);
					}
					SetGroupImages(gameObject.transform, cardGroup[key]);
				}
				GameObject gameObject2 = groupCardS.Find(key.ToString()).gameObject;
				if (!gameObject2.activeSelf)
				{
					gameObject2.SetActive(true);
					if (key > 1)
					{
						gameObject2.transform.localPosition = new Vector3(groupCardS.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 27 + 113), 0f, 0f);
					}
					SetGroupImages(gameObject2.transform, cardGroup[key]);
				}
			}
		}
	}

	/// <summary>
	/// Sorts a list in place by rank, then by suit digit within a rank, and returns the same list.
	/// For five cards it first raises aces to 14. For a straight or straight flush containing a 3,
	/// the first ace is lowered back, so A 2 3 4 5 sorts with the ace low. Example:
	/// 101,105,203,304,402 as a straight keeps 101 and sorts to 101,402,203,304,105. Twos are not
	/// raised here.
	/// </summary>
	private List<int> SortCards(List<int> a, Big2CardType b)
	{
		bool flag = false;
		if (a.Count == 5)
		{
			for (int i = 0; i < 5; i++)
			{
				if (a[i] % 100 == 3)
				{
					flag = true;
				}
				if (a[i] % 100 == 1)
				{
					a[i] = a[i] + 13;
				}
			}
		}
		if (flag && (b == Big2CardType.straight || b == Big2CardType.SFlush))
		{
			for (int j = 0; j < 5; j++)
			{
				if (a[j] % 100 == 14)
				{
					a[j] = a[j] - 13;
					break;
				}
			}
		}
		for (int k = 0; k < a.Count - 1; k++)
		{
			for (int l = 0; l < a.Count - 1 - k; l++)
			{
				if (a[l] % 100 > a[l + 1] % 100)
				{
					int num = a[l];
					a[l] = a[l + 1];
					a[l + 1] = num;
				}
			}
		}
		for (int m = 0; m < a.Count - 1; m++)
		{
			for (int n = 0; n < a.Count - 1 - m; n++)
			{
				if (a[n] % 100 == a[n + 1] % 100 && a[n] / 100 > a[n + 1] / 100)
				{
					int num = a[n];
					a[n] = a[n + 1];
					a[n + 1] = num;
				}
			}
		}
		return a;
	}

	/// <summary>
	/// Picks the card that decides the previous play's strength from the sorted acceptCard. That is
	/// the last card for plays of fewer than five cards, the third card from the end for a full
	/// house or four of a kind (the triple's or quad's rank), and otherwise the fifth card. Ranks 1
	/// and 2 are then raised by 13 to match originalCopy. Example: a full house 105,205,109,209,309
	/// gives 109.
	/// </summary>
	private void GetLastMaxCard(Big2CardType a, List<int> b, ref int c)
	{
		// There is nothing to compare with when the previous play is empty; callers start c at 0.
		if (c == 0 && b.Count == 0)
		{
			return;
		}
		if (b.Count < 5)
		{
			c = acceptCard[acceptCard.Count - 1];
		}
		else if (a == Big2CardType.fullHouse || a == Big2CardType.fourKind)
		{
			c = acceptCard[acceptCard.Count - 3];
		}
		else
		{
			c = acceptCard[4];
		}
		if (c % 100 == 1 || c % 100 == 2)
		{
			c = c + 13;
		}
	}

	/// <summary>
	/// Entry point for hints. a is the previous play's type and b its server cards. c is a second
	/// type: when it is lower than a five-card a, any combination of type a qualifies. d is a
	/// check-only flag; when true nothing is raised and MThanL reports whether a beating play
	/// exists. Repeated calls with the same a and threshold page through cached candidates and then
	/// through the groups.
	/// </summary>
	public void PromptCards(Big2CardType a, List<int> b, Big2CardType c = Big2CardType.zero, bool d = false)
	{
		int c2 = 0;
		acceptCard.Clear();
		if (b.Count != 0)
		{
			for (int i = 0; i < b.Count; i++)
			{
				acceptCard.Add(ConvertServerCard(b[i]));
			}
			acceptCard = SortCards(acceptCard, a);
			Debug.Log("当前上家出的牌最大的数为.." + acceptCard[acceptCard.Count - 1]);
			if (acceptCard.Count == 5)
			{
				Debug.Log("修改后上家的牌为：" + acceptCard[0] + acceptCard[1] + acceptCard[2] + acceptCard[3] + acceptCard[4]);
			}
			GetLastMaxCard(a, b, ref c2);
			Debug.Log("当前上家最大的数为.." + c2);
		}
		// In check-only mode the current raises stay on screen.
		if (!d)
		{
			ResetAllCardPositions();
		}
		// The cache is reused only when this call asks for the same type and threshold as the last
		// search.
		if (!screenCard || pType != a || lastNum != c2)
		{
			Debug.Log("进入状态重置");
			ResetSearch();
			pType = a;
		}
		lastNum = c2;
		Debug.Log("当前牌组类型为  " + a + "   当前getMt为" + d);
		// An empty previous play counts as beatable; screenCard is not set, so nothing is cached.
		if (a == Big2CardType.zero)
		{
			MThanL = true;
			return;
		}
		switch (a)
		{
		case Big2CardType.single:
			FindSingle(c2);
			SelectSingle(d);
			break;
		case Big2CardType.pair:
			FindPairs(c2);
			SelectPair(c2, d);
			break;
		case Big2CardType.triple:
			FindTriples(c2);
			SelectTriple(c2, d);
			break;
		case Big2CardType.fullHouse:
			// When c ranks below the requested type, any combination of that type qualifies, so
			// the threshold drops to 0; the four-of-a-kind, flush and straight-flush cases below
			// do the same.
			if (c < Big2CardType.fullHouse)
			{
				c2 = 0;
			}
			FindFullHouses(c2);
			SelectFullHouse(c2, d, c);
			break;
		case Big2CardType.fourKind:
			if (c < Big2CardType.fourKind)
			{
				c2 = 0;
			}
			FindFourOfAKinds(c2);
			SelectFourOfAKind(c2, d, c);
			break;
		case Big2CardType.straight:
			FindStraightCandidates(c2);
			SelectStraight(c2, d, c);
			break;
		case Big2CardType.flush:
			if (c < Big2CardType.flush)
			{
				c2 = 0;
			}
			FindFlushes(c2);
			SelectFlush(c2, d, c);
			break;
		case Big2CardType.SFlush:
			if (c < Big2CardType.SFlush)
			{
				c2 = 0;
			}
			FindStraightFlushes(c2);
			SelectStraightFlush(c2, d, c);
			break;
		}
		// Marks the cache valid for the next call with the same type and threshold.
		screenCard = true;
	}

	/// <summary>
	/// Removes the cards the server reports as played. A group holding one of them is first
	/// dissolved through Ungroup, which returns its cards to the hand so that RemoveCards can find
	/// them there.
	/// </summary>
	public void RemovePlayedCards(int[] a)
	{
		bool flag = false;
		List<int> list = new List<int>();
		for (int i = 0; i < a.Length; i++)
		{
			list.Add(ConvertServerCard(a[i]));
		}
		if (cardGroup.Count > 0)
		{
			for (int j = 0; j < cardGroup.Count; j++)
			{
				for (int k = 0; k < cardGroup[j + 1].Count; k++)
				{
					for (int l = 0; l < a.Length; l++)
					{
						if (list[l] == cardGroup[j + 1][k])
						{
							groupIndex = j + 1;
							Ungroup();
							flag = true;
							break;
						}
					}
					if (flag)
					{
						break;
					}
				}
			}
		}
		ResetAllCardPositions();
		RemoveCards(list);
		groupBtn.gameObject.SetActive(false);
		groupBtnS.gameObject.SetActive(false);
	}

	/// <summary>
	/// Order matters here. FindStraightsFromAce needs start at 1 and leaves it at 2, which is what
	/// FindStraightsFromTwo needs; that method then resets it to 1. The recursive scan then runs
	/// from position 0, with copy seeded with that position. Results accumulate in fiveCardType,
	/// and index is left at -1 for the Select step.
	/// </summary>
	private void FindStraights()
	{
		FindStraightsFromAce();
		FindStraightsFromTwo();
		copy.Add(0);
		CollectStraights(0, 1);
		index = -1;
	}

	/// <summary>
	/// Recursive scan of the sorted copy for runs of five consecutive ranks: a anchors the run,
	/// start2 is its length and copy holds its positions. A card one rank above the run extends it,
	/// a card of an already used rank is skipped, and any other card restarts the run at b. Twos
	/// (rank 15) match no branch and end the scan, so no run passes through a two. Example: ranks
	/// 3,4,4,5,6,7 at positions 0 to 5 yield positions 0,1,3,4,5.
	/// </summary>
	private void CollectStraights(int a, int b)
	{
		if (b >= originalCopy.Count)
		{
			start2 = 1;
			index = -1;
			return;
		}
		if (originalCopy[a] % 100 + start2 == originalCopy[b] % 100 && originalCopy[b] % 100 < 15)
		{
			start2++;
			copy.Add(b);
			if (start2 >= 5)
			{
				List<int> list = new List<int>();
				index++;
				Debug.Log("当前五连的idenx为" + index);
				fiveCardType.Add(index, list);
				fiveCardType[index].Add(copy[0]);
				fiveCardType[index].Add(copy[1]);
				fiveCardType[index].Add(copy[2]);
				fiveCardType[index].Add(copy[3]);
				fiveCardType[index].Add(b);
				start2 = 1;
				// Also records variants whose fifth card is another card of the same rank directly
				// after b.
				AddDuplicateEnds(ref index, ref b);
				// Restarts the search from the next rank after the anchor, so a hand holding 3 to
				// 8 also yields the run 4 to 8.
				for (int i = a + 1; i < originalCopy.Count; i++)
				{
					if (originalCopy[i] % 100 != originalCopy[a] % 100)
					{
						a = i;
						copy.Clear();
						copy.Add(a);
						CollectStraights(a, a + 1);
						return;
					}
				}
			}
			CollectStraights(a, b + 1);
		}
		else if (originalCopy[a] % 100 + start2 > originalCopy[b] % 100 && originalCopy[b] % 100 < 15)
		{
			CollectStraights(a, b + 1);
		}
		else if (originalCopy[b] % 100 < 15)
		{
			start2 = 1;
			a = b;
			copy.Clear();
			copy.Add(a);
			Debug.Log("此时既不相等也不相连");
			CollectStraights(a, b + 1);
		}
	}

	/// <summary>
	/// Finds the lowest hand card that beats threshold a, either the same rank with a higher suit
	/// digit or a higher rank, reading the sorted copy. On later calls index first moves to the
	/// next position; past the last card it becomes -1 and no card is chosen. Example: threshold
	/// 214 skips every card up to rank 14 and stops at 314 if the hand holds it.
	/// </summary>
	private void FindSingle(int a)
	{
		if (index != -1)
		{
			index++;
			if (index >= originalCopy.Count)
			{
				index = -1;
				return;
			}
		}
		for (int i = (index == -1) ? 0 : index; i < originalCopy.Count; i++)
		{
			if (originalCopy[i] % 100 == a % 100 && originalCopy[i] / 100 > a / 100)
			{
				index = i;
				return;
			}
			if (originalCopy[i] % 100 > a % 100)
			{
				index = i;
				return;
			}
		}
	}

	/// <summary>
	/// Steps index to the next straight, or builds the straight list when no cache exists. Choosing
	/// the first straight that beats the threshold is left to SelectStraight.
	/// </summary>
	private void FindStraightCandidates(int a)
	{
		if (index > -1)
		{
			index++;
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			return;
		}
		FindStraights();
	}

	/// <summary>
	/// Same paging as FindStraightCandidates, but the flushes are built through GroupBySuit.
	/// </summary>
	private void FindFlushes(int a)
	{
		if (index > -1)
		{
			index++;
		}
		if (screenCard)
		{
			Debug.Log("手牌没有发生变化 不需要从新筛选");
			return;
		}
		GroupBySuit();
	}

	/// <summary>
	/// Shows the next four of a kind: a hand candidate if index points at one, otherwise the next
	/// group from start. In check-only mode it only sets MThanL, and it returns without setting it
	/// when a group four of a kind meets a previous type c above it. A group's strength is read
	/// from its middle card with aces and twos raised; for example 102 reads as 15. When hand and
	/// groups are used up, the buttons hide and index -2 makes the next call restart.
	/// </summary>
	private void SelectFourOfAKind(int a, bool b, Big2CardType c)
	{
		if (fiveCardType.Count > 0 && index != -1)
		{
			if (b)
			{
				MThanL = true;
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				cardIndex.Add(fiveCardType[index][i]);
				cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
			}
			type = SelectMode.normal;
			CheckSelection(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int j = start; j <= cardGroup.Count; j++)
			{
				if (b && IsFourOfAKind(cardGroup[j]))
				{
					if (c > Big2CardType.fourKind)
					{
						Debug.Log("我有四带一  上家的牌型大于四带一");
						return;
					}
					if (c < Big2CardType.fourKind)
					{
						MThanL = true;
						Debug.Log("我有四带一  上家的牌型小于四带一");
						return;
					}
				}
				if (IsFourOfAKind(cardGroup[j]))
				{
					if (((cardGroup[j][2] % 100 == 1 || cardGroup[j][2] % 100 == 2) ? ((cardGroup[j][2] + 13) % 100) : (cardGroup[j][2] % 100)) > a % 100)
					{
						if (b)
						{
							MThanL = true;
							return;
						}
						// ToggleGroupCard must run before SelectGroup, because it reads the old
						// groupIndex that SelectGroup overwrites.
						ToggleGroupCard(groupCard.Find(j.ToString()).gameObject);
						SelectGroup(j);
						start = j + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (j >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(false);
					groupBtnS.gameObject.SetActive(false);
					isClickBth = true;
					start = 1;
					index = -2;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(false);
			groupBtnS.gameObject.SetActive(false);
			isClickBth = true;
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	/// <summary>
	/// Same flow as SelectFourOfAKind, applied to full houses, with the middle card giving the
	/// triple's rank.
	/// </summary>
	private void SelectFullHouse(int a, bool b, Big2CardType c)
	{
		if (fiveCardType.Count > 0 && index != -1)
		{
			if (b)
			{
				MThanL = true;
				return;
			}
			for (int i = 0; i < 5; i++)
			{
				cardIndex.Add(fiveCardType[index][i]);
				cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34f, 0f);
			}
			type = SelectMode.normal;
			CheckSelection(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int j = start; j <= cardGroup.Count; j++)
			{
				if (b && FullHouse(cardGroup[j]))
				{
					if (c > Big2CardType.fullHouse)
					{
						Debug.Log("上家的牌型 大于 三代二");
						return;
					}
					if (c < Big2CardType.fullHouse)
					{
						MThanL = true;
						Debug.Log("上家的牌型 小于 三代二");
						return;
					}
				}
				if (FullHouse(cardGroup[j]))
				{
					if (((cardGroup[j][2] % 100 == 1 || cardGroup[j][2] % 100 == 2) ? ((cardGroup[j][2] + 13) % 100) : (cardGroup[j][2] % 100)) > a % 100)
					{
						if (b)
						{
							MThanL = true;
							Debug.Log("组合卡组 三代二 能大于上家");
							return;
						}
						ToggleGroupCard(groupCard.Find(j.ToString()).gameObject);
						SelectGroup(j);
						start = j + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (j >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(false);
					groupBtnS.gameObject.SetActive(false);
					isClickBth = true;
					start = 1;
					index = -2;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(false);
			groupBtnS.gameObject.SetActive(false);
			isClickBth = true;
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	/// <summary>
	/// If no straight is chosen yet, picks the first candidate whose top card beats threshold a.
	/// Each candidate is read with ranks above 13 lowered and sorted as a straight, so A 2 3 4 5
	/// tops at 5 and 10 J Q K A tops at the ace as 14. At equal rank, a higher value, which means a
	/// higher suit digit, is needed. Later calls step through candidates and then groups; a group's
	/// top is the card at position 4, with an ace counted as 14. When everything is used up, index
	/// returns to -1 and the choice restarts.
	/// </summary>
	private void SelectStraight(int a, bool b, Big2CardType c)
	{
		Debug.Log("当前原始手牌是否有能大于上家的五连" + fiveCardType.Count);
		if (index == -1)
		{
			for (int i = 0; i < fiveCardType.Count; i++)
			{
				List<int> list = new List<int>();
				for (int j = 0; j < 5; j++)
				{
					list.Add((originalCopy[fiveCardType[i][j]] % 100 > 13) ? (originalCopy[fiveCardType[i][j]] - 13) : originalCopy[fiveCardType[i][j]]);
				}
				int num = SortCards(list, Big2CardType.SFlush)[4];
				if (num % 100 > a % 100)
				{
					index = i;
					break;
				}
				if (num % 100 == a % 100 && num > a)
				{
					index = i;
					break;
				}
			}
		}
		if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
		{
			if (b)
			{
				Debug.Log("手牌五连能大于上家");
				MThanL = true;
				return;
			}
			for (int k = 0; k < 5; k++)
			{
				cardIndex.Add(fiveCardType[index][k]);
				cardNormal.GetChild(fiveCardType[index][k]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][k]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][k]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][k]).localPosition.x, 34f, 0f);
			}
			type = SelectMode.normal;
			CheckSelection(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int l = start; l <= cardGroup.Count; l++)
			{
				if (Straight(cardGroup[l]))
				{
					Debug.Log("如果我有五连  那么数组中第一个数为" + cardGroup[l][0] + "最后一个数为" + cardGroup[l][4]);
				}
				if (b && Straight(cardGroup[l]))
				{
					if (c > Big2CardType.straight)
					{
						Debug.Log("我有五连   上家的牌型大于五连");
						return;
					}
					if (c < Big2CardType.straight)
					{
						MThanL = true;
						Debug.Log("我有五连   上家的牌型也不会小于五连");
						return;
					}
					Debug.Log("组合牌组  上家的牌型等于五连");
				}
				if (Straight(cardGroup[l]))
				{
					if (((cardGroup[l][4] % 100 == 1) ? ((cardGroup[l][4] + 13) % 100) : (cardGroup[l][4] % 100)) > a % 100)
					{
						if (b)
						{
							Debug.Log("组合牌组五连能大于上家  数字大于上家");
							MThanL = true;
							return;
						}
						ToggleGroupCard(groupCard.Find(l.ToString()).gameObject);
						SelectGroup(l);
						start = l + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (Straight(cardGroup[l]) && cardGroup[l][4] % 100 == a % 100 && cardGroup[l][4] > a)
				{
					if (b)
					{
						Debug.Log("组合牌组五连能大于上家  花色大于上家");
						MThanL = true;
						return;
					}
					ToggleGroupCard(groupCard.Find(l.ToString()).gameObject);
					SelectGroup(l);
					start = l + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (l >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(false);
					groupBtnS.gameObject.SetActive(false);
					isClickBth = true;
					start = 1;
					index = -1;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtnS.gameObject.SetActive(false);
			groupBtn.gameObject.SetActive(false);
			isClickBth = true;
			start = 1;
			index = -1;
			groupIndex = 0;
		}
	}

	/// <summary>
	/// Raises the chosen hand triple, or else offers the next three-card group whose rank, with
	/// aces and twos raised, beats threshold a.
	/// </summary>
	private void SelectTriple(int a, bool b)
	{
		if (lastCardType.Count > 0 && index != -1)
		{
			if (b)
			{
				MThanL = true;
				return;
			}
			for (int i = 0; i < 3; i++)
			{
				cardIndex.Add(lastCardType[index][i]);
				cardNormal.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][i]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][i]).localPosition.x, 34f, 0f);
			}
			type = SelectMode.normal;
			CheckSelection(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int j = start; j <= cardGroup.Count; j++)
			{
				if (cardGroup[j].Count == 3)
				{
					if (((cardGroup[j][0] % 100 == 1 || cardGroup[j][0] % 100 == 2) ? ((cardGroup[j][0] + 13) % 100) : (cardGroup[j][0] % 100)) > a % 100)
					{
						if (b)
						{
							MThanL = true;
							return;
						}
						ToggleGroupCard(groupCard.Find(j.ToString()).gameObject);
						SelectGroup(j);
						start = j + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (j >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(false);
					groupBtnS.gameObject.SetActive(false);
					start = 1;
					index = -2;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(false);
			groupBtnS.gameObject.SetActive(false);
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	/// <summary>
	/// Raises the chosen hand pair, or else offers the next two-card group that beats threshold a.
	/// A group beats it either by the same rank with a higher suit digit on its first card, or by a
	/// higher rank with aces and twos raised.
	/// </summary>
	private void SelectPair(int a, bool b)
	{
		if (lastCardType.Count > 0 && index != -1)
		{
			if (b)
			{
				MThanL = true;
				return;
			}
			cardNormal.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][0]).localPosition.x, 34f, 0f);
			cardNormal.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][1]).localPosition.x, 34f, 0f);
			cardNormalS.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][0]).localPosition.x, 34f, 0f);
			cardNormalS.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][1]).localPosition.x, 34f, 0f);
			cardIndex.Add(lastCardType[index][0]);
			cardIndex.Add(lastCardType[index][1]);
			type = SelectMode.normal;
			Debug.Log("点击对子++++++++++++");
			CheckSelection(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int i = start; i <= cardGroup.Count; i++)
			{
				if (cardGroup[i].Count == 2 && cardGroup[i][0] % 100 == a % 100 && cardGroup[i][0] / 100 > a / 100)
				{
					if (b)
					{
						MThanL = true;
						return;
					}
					ToggleGroupCard(groupCard.Find(i.ToString()).gameObject);
					SelectGroup(i);
					start = i + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (cardGroup[i].Count == 2)
				{
					int num2 = ((cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2) ? ((cardGroup[i][0] + 13) % 100) : (cardGroup[i][0] % 100));
					if (num2 > a % 100)
					{
						if (b)
						{
							MThanL = true;
							return;
						}
						ToggleGroupCard(groupCard.Find(i.ToString()).gameObject);
						SelectGroup(i);
						start = i + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (i >= cardGroup.Count)
				{
					Debug.Log("进入pair隐藏组合按钮了");
					groupBtn.gameObject.SetActive(false);
					groupBtnS.gameObject.SetActive(false);
					start = 1;
					index = -2;
					groupIndex = 0;
				}
			}
		}
		else
		{
			Debug.Log("进入pair隐藏组合按钮了");
			groupBtn.gameObject.SetActive(false);
			groupBtnS.gameObject.SetActive(false);
			start = 1;
			index = -2;
			groupIndex = 0;
		}
		Debug.Log("index++++++++++" + index + start);
	}

	/// <summary>
	/// Picks the first flush whose last position, the highest card of that suit in the sorted hand,
	/// beats threshold a by rank, or by suit at equal rank, and then pages like SelectStraight.
	/// Groups are compared by the card at position 4, with an ace counted as 14.
	/// </summary>
	private void SelectFlush(int a, bool b, Big2CardType c)
	{
		Debug.Log("在同花顺中判断同花的 index为:" + index + " 当前的typelast" + c);
		if (index == -1)
		{
			for (int i = 0; i < fiveCardType.Count; i++)
			{
				if (originalCopy[fiveCardType[i][4]] % 100 > a % 100)
				{
					index = i;
					break;
				}
				if (originalCopy[fiveCardType[i][4]] % 100 == a % 100 && originalCopy[fiveCardType[i][4]] / 100 > a / 100)
				{
					index = i;
					break;
				}
			}
		}
		if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
		{
			if (b)
			{
				Debug.Log("手牌同花能大于上家");
				MThanL = true;
				return;
			}
			for (int j = 0; j < 5; j++)
			{
				cardIndex.Add(fiveCardType[index][j]);
				cardNormal.GetChild(fiveCardType[index][j]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][j]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(fiveCardType[index][j]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][j]).localPosition.x, 34f, 0f);
			}
			type = SelectMode.normal;
			CheckSelection(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int k = start; k <= cardGroup.Count; k++)
			{
				if (b && IsFlush(cardGroup[k]))
				{
					if (c > Big2CardType.flush)
					{
						Debug.Log("我有同花   上家的牌型大于同花");
						return;
					}
					if (c < Big2CardType.flush)
					{
						MThanL = true;
						Debug.Log("我有同花   上家的牌型小于同花");
						return;
					}
					Debug.Log("组合牌组  上家的牌型等于同花");
				}
				if (IsFlush(cardGroup[k]))
				{
					if (((cardGroup[k][4] % 100 == 1) ? ((cardGroup[k][4] + 13) % 100) : (cardGroup[k][4] % 100)) > a % 100)
					{
						if (b)
						{
							Debug.Log("组合卡组 同花 中  数字大于上家");
							MThanL = true;
							return;
						}
						ToggleGroupCard(groupCard.Find(k.ToString()).gameObject);
						SelectGroup(k);
						start = k + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (IsFlush(cardGroup[k]) && cardGroup[k][4] % 100 == a % 100 && cardGroup[k][4] > a)
				{
					if (b)
					{
						Debug.Log("组合卡组 同花 中  花色大于上家");
						MThanL = true;
						return;
					}
					ToggleGroupCard(groupCard.Find(k.ToString()).gameObject);
					SelectGroup(k);
					start = k + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (k >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(false);
					groupBtnS.gameObject.SetActive(false);
					isClickBth = true;
					start = 1;
					index = -1;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(false);
			groupBtnS.gameObject.SetActive(false);
			isClickBth = true;
			start = 1;
			index = -1;
			groupIndex = 0;
		}
	}

	/// <summary>
	/// Same selection flow as SelectStraight, run over the straight flushes in lastCardType; a
	/// group has to pass both IsFlush and Straight.
	/// </summary>
	private void SelectStraightFlush(int a, bool b, Big2CardType c)
	{
		if (index == -1)
		{
			for (int i = 0; i < lastCardType.Count; i++)
			{
				List<int> list = new List<int>();
				for (int j = 0; j < 5; j++)
				{
					list.Add((originalCopy[lastCardType[i][j]] % 100 > 13) ? (originalCopy[lastCardType[i][j]] - 13) : originalCopy[lastCardType[i][j]]);
				}
				int num = SortCards(list, Big2CardType.SFlush)[4];
				if (num % 100 > a % 100)
				{
					index = i;
					break;
				}
				if (num % 100 == a % 100 && num > a)
				{
					index = i;
					break;
				}
			}
		}
		if (lastCardType.Count > 0 && index > -1 && index < lastCardType.Count)
		{
			if (b)
			{
				MThanL = true;
				return;
			}
			for (int k = 0; k < 5; k++)
			{
				cardIndex.Add(lastCardType[index][k]);
				cardNormal.GetChild(lastCardType[index][k]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][k]).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(lastCardType[index][k]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][k]).localPosition.x, 34f, 0f);
			}
			type = SelectMode.normal;
			CheckSelection(type);
		}
		else if (cardGroup.Count > 0 && start > -1)
		{
			for (int l = start; l <= cardGroup.Count; l++)
			{
				if (b && IsFlush(cardGroup[l]) && Straight(cardGroup[l]))
				{
					if (c > Big2CardType.SFlush)
					{
						Debug.Log("我有同花顺   上家的牌型也不能大于同花");
						return;
					}
					if (c < Big2CardType.SFlush)
					{
						MThanL = true;
						Debug.Log("我有同花顺   上家的牌型小于同花顺");
						return;
					}
					Debug.Log("组合牌组  上家的牌型等于同花顺");
				}
				if (IsFlush(cardGroup[l]) && Straight(cardGroup[l]))
				{
					if (((cardGroup[l][4] % 100 == 1) ? ((cardGroup[l][4] + 13) % 100) : (cardGroup[l][4] % 100)) > a % 100)
					{
						if (b)
						{
							MThanL = true;
							return;
						}
						ToggleGroupCard(groupCard.Find(l.ToString()).gameObject);
						SelectGroup(l);
						start = l + 1;
						if (start > cardGroup.Count)
						{
							start = -1;
						}
						break;
					}
				}
				if (IsFlush(cardGroup[l]) && Straight(cardGroup[l]) && cardGroup[l][4] % 100 == a % 100 && cardGroup[l][4] > a)
				{
					if (b)
					{
						MThanL = true;
						return;
					}
					ToggleGroupCard(groupCard.Find(l.ToString()).gameObject);
					SelectGroup(l);
					start = l + 1;
					if (start > cardGroup.Count)
					{
						start = -1;
					}
					break;
				}
				if (l >= cardGroup.Count)
				{
					groupBtn.gameObject.SetActive(false);
					groupBtnS.gameObject.SetActive(false);
					isClickBth = true;
					start = 1;
					index = -1;
					groupIndex = 0;
				}
			}
		}
		else
		{
			groupBtn.gameObject.SetActive(false);
			groupBtnS.gameObject.SetActive(false);
			isClickBth = true;
			start = 1;
			index = -1;
			groupIndex = 0;
		}
		Debug.Log(isClickBth);
	}

	/// <summary>
	/// Looks for 2 3 4 5 6, starting from the start value of 2 that FindStraightsFromAce leaves. It
	/// takes the first card of each needed rank and restarts the scan at position 0 after every
	/// find, reading ranks 14 and 15 as 1 and 2. Five finds store one candidate, plus variants that
	/// swap in other cards of the same rank as its last card.
	/// </summary>
	private void FindStraightsFromTwo()
	{
		copy.Clear();
		for (int i = 0; i < originalCopy.Count; i++)
		{
			if (((originalCopy[i] % 100 == 14 || originalCopy[i] % 100 == 15) ? (originalCopy[i] % 100 - 13) : (originalCopy[i] % 100)) == start)
			{
				start++;
				copy.Add(i);
				if (start == 7)
				{
					index++;
					List<int> list = new List<int>();
					fiveCardType.Add(index, list);
					fiveCardType[index].Add(copy[0]);
					fiveCardType[index].Add(copy[1]);
					fiveCardType[index].Add(copy[2]);
					fiveCardType[index].Add(copy[3]);
					fiveCardType[index].Add(copy[4]);
					AddDuplicateEnds(ref index, ref i);
					break;
				}
				// Setting i to -1 makes the loop resume at position 0 for the next rank.
				i = -1;
			}
		}
		copy.Clear();
		start = 1;
	}

	/// <summary>
	/// Same search for A 2 3 4 5, starting from rank 1. It sets start to 2 at the end whether or
	/// not it found a run, ready for FindStraightsFromTwo.
	/// </summary>
	private void FindStraightsFromAce()
	{
		copy.Clear();
		for (int i = 0; i < originalCopy.Count; i++)
		{
			if (((originalCopy[i] % 100 == 14 || originalCopy[i] % 100 == 15) ? (originalCopy[i] % 100 - 13) : (originalCopy[i] % 100)) == start)
			{
				start++;
				copy.Add(i);
				if (start == 6)
				{
					index++;
					List<int> list = new List<int>();
					fiveCardType.Add(index, list);
					fiveCardType[index].Add(copy[0]);
					fiveCardType[index].Add(copy[1]);
					fiveCardType[index].Add(copy[2]);
					fiveCardType[index].Add(copy[3]);
					fiveCardType[index].Add(copy[4]);
					AddDuplicateEnds(ref index, ref i);
					break;
				}
				i = -1;
			}
		}
		start = 2;
	}

	/// <summary>
	/// Turns hand positions a into a new group stored under the first free key from 1 to 6, and
	/// removes its cards from the hand. Five-card groups are first sorted by descending rank. The
	/// hand is then redrawn, which also rebuilds originalCopy.
	/// </summary>
	private void CreateGroup(List<int> a)
	{
		List<int> list = new List<int>();
		for (int i = 0; i < a.Count; i++)
		{
			list.Add(originalCard[a[i]]);
		}
		if (list.Count == 5)
		{
			for (int j = 0; j < list.Count - 1; j++)
			{
				for (int k = 0; k < list.Count - 1 - j; k++)
				{
					if (list[k] % 100 < list[k + 1] % 100)
					{
						int num = list[k];
						list[k] = list[k + 1];
						list[k + 1] = num;
					}
				}
			}
			for (int l = 0; l < list.Count; l++)
			{
				Debug.Log("当前存入的组合卡组为" + list[l]);
			}
		}
		for (int m = 1; m <= 6; m++)
		{
			if (!cardGroup.ContainsKey(m))
			{
				cardGroup.Add(m, list);
				cardIndex.Clear();
				break;
			}
		}
		for (int n = 0; n < list.Count; n++)
		{
			originalCard.Remove(list[n]);
		}
		RefreshHandView(originalCard);
	}

	/// <summary>
	/// Fills Image1 to Image5 of a group slot and hides the unused ones. Ranks 14 and 15 are
	/// lowered in the group's own list. The sprite number converts each card back to server
	/// numbering, the inverse of ConvertServerCard: suit 1 adds 0 to the rank, suit 2 adds 32, suit
	/// 3 adds 16 and suit 4 adds 48. For example, 304 becomes 20.
	/// </summary>
	private void SetGroupImages(Transform a, List<int> b)
	{
		for (int i = 0; i < 5; i++)
		{
			if (i >= b.Count)
			{
				a.Find("Image" + (i + 1)).gameObject.SetActive(false);
				continue;
			}
			a.Find("Image" + (i + 1)).gameObject.SetActive(true);
			if (b[i] % 100 == 14 || b[i] % 100 == 15)
			{
				b[i] -= 13;
			}
			switch (b[i] / 100)
			{
			case 1:
				a.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(b[i] % 100);
				break;
			case 2:
				a.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(b[i] % 100 + 32);
				break;
			case 3:
				a.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(b[i] % 100 + 16);
				break;
			case 4:
				a.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(b[i] % 100 + 48);
				break;
			}
		}
	}

	/// <summary>
	/// Sorts by rank and suit, moves the aces and then the twos to the end so the hand ascends in
	/// play strength, and redraws.
	/// </summary>
	public void SortHand()
	{
		originalCard = SortCards(originalCard, Big2CardType.zero);
		MoveRankToEnd(1);
		MoveRankToEnd(2);
		RefreshHandView(originalCard);
	}

	/// <summary>
	/// Classifies the current selection and shows the group button for any recognised combination
	/// of two or more cards. In normal mode it reads the raised hand cards, ordered by descending
	/// position. In group mode it reads the group whose key is the last character of groupName, so
	/// keys must be single digits.
	/// </summary>
	private void CheckSelection(SelectMode mode, string groupName = null)
	{
		List<int> list = new List<int>();
		groupBtn.gameObject.SetActive(false);
		groupBtnS.gameObject.SetActive(false);
		if (mode == SelectMode.normal)
		{
			groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[0];
			groupBtn.transform.Find("Text").GetComponent<Text>().text = "GROUP";
			groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[0];
			groupBtnS.transform.Find("Text").GetComponent<Text>().text = "GROUP";
			if (cardIndex.Count >= 2)
			{
				cardIndex.Sort(CompareDescending);
			}
			for (int i = 0; i < cardIndex.Count; i++)
			{
				Debug.Log("当前点击起来的数为" + cardIndex[i] + "转换后为" + originalCard[cardIndex[i]]);
				list.Add(originalCard[cardIndex[i]]);
			}
		}
		else
		{
			groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[1];
			groupBtn.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
			groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[1];
			groupBtnS.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
			int num = int.Parse(groupName.Substring(groupName.Length - 1, 1));
			for (int j = 0; j < cardGroup[num].Count; j++)
			{
				list.Add(cardGroup[num][j]);
			}
		}
		bool flag = false;
		bool flag2 = false;
		handCType = Big2CardType.zero;
		if (list.Count >= 2)
		{
			if (IsPair(list))
			{
				groupBtn.gameObject.SetActive(true);
				groupBtnS.gameObject.SetActive(true);
				Debug.Log("是对子");
			}
			if (IsTriple(list))
			{
				groupBtn.gameObject.SetActive(true);
				groupBtnS.gameObject.SetActive(true);
				Debug.Log("是三条");
			}
			// Straight sorts a five-card list by rank, and the later IsFourOfAKind and FullHouse
			// checks rely on that order.
			if (Straight(list))
			{
				handCType = Big2CardType.straight;
				groupBtn.gameObject.SetActive(true);
				groupBtnS.gameObject.SetActive(true);
				flag2 = true;
				Debug.Log("是顺子");
			}
			if (IsFlush(list))
			{
				handCType = Big2CardType.flush;
				groupBtn.gameObject.SetActive(true);
				groupBtnS.gameObject.SetActive(true);
				flag = true;
				Debug.Log("是同花");
			}
			// Later checks override earlier ones: a straight that is also a flush ends as SFlush,
			// and four of a kind or a full house replaces any earlier type.
			if (flag2 && flag)
			{
				handCType = Big2CardType.SFlush;
				groupBtn.gameObject.SetActive(true);
				groupBtnS.gameObject.SetActive(true);
				Debug.Log("是同花顺");
			}
			if (IsFourOfAKind(list))
			{
				handCType = Big2CardType.fourKind;
				groupBtn.gameObject.SetActive(true);
				groupBtnS.gameObject.SetActive(true);
				Debug.Log("是四带一");
			}
			if (FullHouse(list))
			{
				handCType = Big2CardType.fullHouse;
				groupBtn.gameObject.SetActive(true);
				groupBtnS.gameObject.SetActive(true);
				Debug.Log("是三代二");
			}
		}
		else if (list.Count == 1)
		{
			handCType = Big2CardType.single;
		}
		else
		{
			Debug.Log("什么牌型都不是");
			handCType = Big2CardType.zero;
		}
	}

	/// <summary>
	/// Sorts hand positions into fairType by suit digit under keys 1 to 4, then has CollectFlushes
	/// emit flush windows keyed after the current index.
	/// </summary>
	private void GroupBySuit()
	{
		List<int> list = new List<int>();
		List<int> list2 = new List<int>();
		List<int> list3 = new List<int>();
		List<int> list4 = new List<int>();
		fairType.Add(1, list);
		fairType.Add(2, list2);
		fairType.Add(3, list3);
		fairType.Add(4, list4);
		for (int i = 0; i < originalCard.Count; i++)
		{
			switch (originalCard[i] / 100)
			{
			case 1:
				fairType[1].Add(i);
				break;
			case 2:
				fairType[2].Add(i);
				break;
			case 3:
				fairType[3].Add(i);
				break;
			case 4:
				fairType[4].Add(i);
				break;
			}
		}
		CollectFlushes(1, index + 1);
	}

	/// <summary>
	/// While the card after b has the same rank as b, stores another candidate with the same first
	/// four positions from copy and that card as the fifth, advancing both key a and position b.
	/// Example: with fives at positions 5 and 6 and a run ending at 5, a second candidate ending at
	/// 6 is added.
	/// </summary>
	private void AddDuplicateEnds(ref int a, ref int b)
	{
		if (b + 1 >= originalCopy.Count)
		{
			return;
		}
		if (originalCopy[b] % 100 == originalCopy[b + 1] % 100)
		{
			b = b + 1;
			a = a + 1;
			List<int> list = new List<int>();
			fiveCardType.Add(a, list);
			fiveCardType[a].Add(copy[0]);
			fiveCardType[a].Add(copy[1]);
			fiveCardType[a].Add(copy[2]);
			fiveCardType[a].Add(copy[3]);
			fiveCardType[a].Add(b);
			AddDuplicateEnds(ref a, ref b);
		}
	}

	/// <summary>
	/// Returns the raised group's cards to the hand, lowering ranks 14 and 15 back, and removes the
	/// group while keeping the keys gap-free: later groups move down one key and the last key is
	/// dropped. Example: with groups 1, 2 and 3, ungrouping 2 moves group 3 to key 2. The hand is
	/// then sorted and redrawn and the group slots laid out again. groupIndex must be a valid key.
	/// </summary>
	private void Ungroup()
	{
		Debug.Log("当前要移除的组合数组为 " + groupIndex);
		for (int i = 0; i < cardGroup[groupIndex].Count; i++)
		{
			if (cardGroup[groupIndex][i] % 100 == 14 || cardGroup[groupIndex][i] % 100 == 15)
			{
				cardGroup[groupIndex][i] = cardGroup[groupIndex][i] - 13;
			}
			originalCard.Add(cardGroup[groupIndex][i]);
		}
		if (groupIndex == cardGroup.Count)
		{
			cardGroup.Remove(groupIndex);
		}
		else
		{
			for (int j = groupIndex; j < cardGroup.Count; j++)
			{
				cardGroup[j] = cardGroup[j + 1];
			}
			cardGroup.Remove(cardGroup.Count);
		}
		SortHand();
		// Passing a group slot rather than the hand container makes RefreshGroupView take its
		// re-layout branch.
		ShowHiddenCards(cardNormal);
		RefreshGroupView(groupCard.Find(groupIndex.ToString()).gameObject, null);
		groupIndex = 0;
	}

	/// <summary>
	/// Toggles the mark on a card that must be played; a second call clears all raises and the
	/// selection whatever a is. Otherwise a, in internal value form, is looked for first in the
	/// groups, raising the whole group that holds it, and then in the hand, raising that single
	/// card in both views.
	/// </summary>
	public void SelectMustPlayCard(int a)
	{
		if (mustHCard != 0)
		{
			ResetAllCardPositions();
			LowerSelectedGroup();
			mustHCard = 0;
			groupIndex = 0;
			cardIndex.Clear();
			return;
		}
		mustHCard = a;
		for (int i = 1; i < cardGroup.Count + 1; i++)
		{
			for (int j = 0; j < cardGroup[i].Count; j++)
			{
				if (a == cardGroup[i][j])
				{
					groupIndex = i;
					groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 34f, 0f);
					groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 34f, 0f);
					for (int k = 0; k < cardGroup[i].Count; k++)
					{
						groupCard.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
						groupCardS.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
					}
					return;
				}
			}
		}
		for (int l = 0; l < originalCard.Count; l++)
		{
			if (a == originalCard[l])
			{
				cardIndex.Add(l);
				cardNormal.GetChild(l).localPosition = new Vector3(cardNormal.GetChild(l).localPosition.x, 34f, 0f);
				cardNormalS.GetChild(l).localPosition = new Vector3(cardNormalS.GetChild(l).localPosition.x, 34f, 0f);
				cardNormal.GetChild(l).Find("back").gameObject.SetActive(true);
				cardNormalS.GetChild(l).Find("back").gameObject.SetActive(true);
				return;
			}
		}
	}

	/// <summary>
	/// Decides whether the current selection may be played against a previous play of type a with
	/// server cards b, and stores the answer in isOutOfLastCard. A non-zero c names a card the
	/// selection must contain, and handCType from the last classification is used. Against five
	/// cards it compares types first, then the middle card for a full house or four of a kind, or
	/// the top card for the other kinds. Against shorter plays the types must match, and list[0] is
	/// compared by rank, with aces and twos as 14 and 15, then by suit.
	/// </summary>
	public void CheckCanPlay(Big2CardType a, List<int> b, int c = 0)
	{
		int lastMax = 0;
		acceptCard.Clear();
		isOutOfLastCard = false;
		List<int> list = new List<int>();
		if (cardIndex.Count > 0)
		{
			for (int i = 0; i < cardIndex.Count; i++)
			{
				list.Add(originalCard[cardIndex[i]]);
			}
		}
		else if (groupIndex != 0)
		{
			// The group's own list is used, so the sorting below reorders the stored group.
			list = cardGroup[groupIndex];
		}
		if (list.Count == 0)
		{
			return;
		}
		if (c > 0)
		{
			for (int j = 0; j < list.Count; j++)
			{
				if (c == list[j])
				{
					isOutOfLastCard = true;
					break;
				}
				// Reaching the last card without finding c leaves isOutOfLastCard false.
				if (j == list.Count - 1)
				{
					Debug.Log("当前必须包含" + c);
					return;
				}
			}
		}
		if (b.Count > 0)
		{
			for (int k = 0; k < b.Count; k++)
			{
				acceptCard.Add(ConvertServerCard(b[k]));
			}
			acceptCard = SortCards(acceptCard, a);
			Debug.Log("当前上家出的牌最大1的数为" + acceptCard[acceptCard.Count - 1]);
			GetLastMaxCard(a, b, ref lastMax);
			Debug.Log("当前上家出的牌最大2的数为" + lastMax);
		}
		// Cards that form no type cannot be played; when a required card was given, the type is
		// still recorded as single.
		if (handCType == Big2CardType.zero)
		{
			if (c > 0)
			{
				handCType = Big2CardType.single;
			}
			isOutOfLastCard = false;
			return;
		}
		if (b.Count == 5)
		{
			list = SortCards(list, handCType);
			list.Sort(CompareRankDescending);
			if (handCType == a)
			{
				switch (a)
				{
				case Big2CardType.fullHouse:
				case Big2CardType.fourKind:
					if (lastMax % 100 < ((list[2] % 100 == 2) ? 15 : ((list[2] % 100 == 1) ? 14 : (list[2] % 100))))
					{
						isOutOfLastCard = true;
					}
					break;
				case Big2CardType.straight:
				case Big2CardType.flush:
				case Big2CardType.SFlush:
					Debug.Log("当前我的最大值为：" + list[0]);
					if (lastMax % 100 < list[0] % 100)
					{
						isOutOfLastCard = true;
					}
					else if (lastMax % 100 == list[0] % 100 && lastMax / 100 < list[0] / 100)
					{
						isOutOfLastCard = true;
					}
					break;
				}
			}
			else if (handCType > a)
			{
				isOutOfLastCard = true;
			}
		}
		else if (handCType == a)
		{
			// After CheckSelection has sorted cardIndex by descending position, list[0] is the
			// highest selected card in the sorted hand. Example: against a previous pair whose top
			// is 209, selecting 109 and 309 gives equal rank 9 and suit 3 above suit 2, so the
			// play is allowed.
			int rank = (list[0] % 100 == 2) ? 15 : ((list[0] % 100 == 1) ? 14 : (list[0] % 100));
			if (lastMax % 100 < rank)
			{
				isOutOfLastCard = true;
			}
			else if (lastMax % 100 == rank && lastMax / 100 < list[0] / 100)
			{
				isOutOfLastCard = true;
			}
		}
		else if (a == Big2CardType.zero && handCType != Big2CardType.zero)
		{
			isOutOfLastCard = true;
		}
	}

	/// <summary>
	/// Redraws up to 13 hand slots in both views from list a, or from originalCard when a is null,
	/// and hides the slots past its end along with all backs. It then calls UpdateCardCopy, which
	/// also clears the selection. Sprites use the same server numbering as SetGroupImages.
	/// </summary>
	public void RefreshHandView(List<int> a)
	{
		if (a == null)
		{
			a = originalCard;
		}
		for (int i = 0; i < 6; i++)
		{
			SetGroupBacks(groupCard.Find((i + 1).ToString()).gameObject, false);
			SetGroupBacks(groupCardS.Find((i + 1).ToString()).gameObject, false);
		}
		for (int j = 0; j < 13; j++)
		{
			cardNormal.Find((j + 1) + "/back").gameObject.SetActive(false);
			cardNormalS.Find((j + 1) + "/back").gameObject.SetActive(false);
			if (j >= a.Count)
			{
				cardNormal.Find((j + 1).ToString()).gameObject.SetActive(false);
				cardNormalS.Find((j + 1).ToString()).gameObject.SetActive(false);
				continue;
			}
			switch (a[j] / 100)
			{
			case 1:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100);
				break;
			case 2:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100 + 32);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100 + 32);
				break;
			case 3:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100 + 16);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100 + 16);
				break;
			case 4:
				cardNormal.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100 + 48);
				cardNormalS.Find((j + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetCardSprite(a[j] % 100 + 48);
				break;
			}
		}
		UpdateCardCopy();
	}
}
