/*
 * Implements a dropdown that keeps a list of option strings and shows the current choice in
 * mCurText. SetDropDownItem and ClearDropDown fill or empty the options. The dropdown button, its
 * icon and a hide overlay all call OnCheckNormal, which opens or closes the list. Opening creates
 * one item per option, stacked downward, and closing destroys them. Picking an item updates the
 * text, raises onValueChange, closes the list, then raises onItemEvent with the item's index,
 * which is recovered from the item's name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDropDown : MonoBehaviour
{
    /// <summary>
    /// 选择项回调
    /// </summary>
    /// <param name="index"></param>
    public delegate void ItemEvent(int index);
    public delegate void ValueChange(string value);
    /// <summary>
    /// Items sit at y = -32 * i and the list is 32 * count tall, so three options span 96 units.
    /// </summary>
    private const int mItemHeight = 32; // 列表中每一项的高度
    /// <summary>
    /// Height given to the list when there are no options, so the panel still shows.
    /// </summary>
    private const int mListViewEmptyHeight = 8; // 列表最小高度(当前列表为空的情况下)

    [SerializeField]
    Button mDropDownBtn; // 下拉框
    [SerializeField]
    Button mDropDownImgBtn; // 下拉框图标
    [SerializeField]
    GameObject mListViewGo; // 下拉列表
    [SerializeField]
    GameObject mItemPrefab; // 下拉项
    [SerializeField]
    public Text mCurText; // 当前显示的文本
    [SerializeField]
    Button hideImageBtn; // 隐藏界面按扭

    [SerializeField]
    List<string> valueLists; // 选项列表

    /// <summary>
    /// Called with the zero-based option index, after the list has already been closed.
    /// </summary>
    public ItemEvent onItemEvent;
    /// <summary>
    /// Called with the chosen text, before the list closes.
    /// </summary>
    public ValueChange onValueChange;

    void Awake()
    {

    }

    void OnEnable()
    {
        // Listeners are added here and removed in OnDisable, so each enable registers each handler
        // once.
        mDropDownBtn.onClick.AddListener(OnCheckNormal);
        mDropDownImgBtn.onClick.AddListener(OnCheckNormal);
        hideImageBtn.onClick.AddListener(OnCheckNormal);

        // The overlay is shown only while the list is open; clicking it toggles the list closed.
        hideImageBtn.gameObject.SetActive(false);
    }

    void OnDisable()
    {
        mDropDownBtn.onClick.RemoveListener(OnCheckNormal);
        mDropDownImgBtn.onClick.RemoveListener(OnCheckNormal);
        hideImageBtn.onClick.RemoveListener(OnCheckNormal);
    }

    void OnDestroy()
    {
        mDropDownBtn = null;
        mDropDownImgBtn = null;
        mListViewGo = null;
        mItemPrefab = null;
        mCurText = null;
        hideImageBtn = null;
    }
    /// <summary>
    /// Returns the stored language code if it is non-empty; otherwise derives one from the device
    /// language, falling back to "EN".
    /// </summary>
    public static string GetSystemLanguage()
    {
        string systemLanguage = PlayerPrefs.GetString(PrefsKey.SELECT_LANGUAGE, string.Empty);
        if (string.IsNullOrEmpty(systemLanguage))
        {
            if (Application.systemLanguage == SystemLanguage.Indonesian)
            {
                systemLanguage = "IN";
            }
            else if (Application.systemLanguage == SystemLanguage.Thai)
            {
                systemLanguage = "TH";
            }
            else
            {
                //默认英语
                systemLanguage = "EN";
            }
        }
        return systemLanguage;
    }
    /// <summary>
    /// 通过当前语言获取显示语言
    /// </summary>
    /// <returns></returns>
    public static eLanguageType GetSystemCurrentLanguage()
    {

        string systemLanguage = GetSystemLanguage();
        // "IN" also stands for any stored code other than "EN", "TH" or "IN".
        eLanguageType result = eLanguageType.enLanguage_IN;

        switch (systemLanguage)
        {
            case "EN":
                result = eLanguageType.enLanguage_EN;
                break;
            case "TH":
                result = eLanguageType.enLanguage_TH;
                break;
            case "IN":
                result = eLanguageType.enLanguage_IN;
                break;
            default:
                break;
        }

        return result;
    }
    /// <summary>
    /// 打开下拉框
    /// </summary>
    private void OpenDropDown()
    {
        hideImageBtn.gameObject.SetActive(true);

        if (valueLists.Count == 0)
        {
            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, mListViewEmptyHeight);
        }
        else
        {
            // Items are rebuilt on every open, so the list always reflects valueLists at that
            // moment.
            for (int i = 0; i < valueLists.Count; i++)
            {
                Transform item = Instantiate(mItemPrefab, mListViewGo.transform).transform;
                item.localPosition = new Vector3(0.0f, (mItemHeight * i) * -1, 0.0f);

                SetDrapDrownItem(item, i);
            }
            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, mItemHeight * valueLists.Count);
        }
        mListViewGo.SetActive(true);
    }
    /// <summary>
    /// 设置下拉对象
    /// </summary>
    /// <param name="value"></param>
    public void SetDropDownItem(string value)
    {
        // Creates the list on demand so adding works even when none was assigned.
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        if (valueLists != null)
        {
            valueLists.Add(value);
        }

        // While the text is empty, for example after ClearDropDown, the first value added becomes
        // the shown choice.
        if (mCurText.text == string.Empty)
        {
            mCurText.text = value;
        }
    }
    public void ClearDropDown()
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        valueLists.Clear();
        mCurText.text = string.Empty;
    }
    /// <summary>
    /// 设置下拉对象
    /// </summary>
    /// <param name="t"></param>
    void SetDrapDrownItem(Transform t, int index)
    {
        Transform itemBG = t;

        // The prefab needs a child named Item_Checkmark with an Image. The checkmark is enabled
        // only where the option equals the current text, so duplicate options are both checked.
        Image mItemImage = itemBG.Find("Item_Checkmark").GetComponent<Image>();

        Text itemText = itemBG.GetComponentInChildren<Text>();

        itemText.text = valueLists[index];

        if (valueLists[index] == mCurText.text)
        {
            mItemImage.enabled = true;
        }
        else
        {
            mItemImage.enabled = false;
        }

        itemBG.GetComponent<Button>().onClick.AddListener(() => { OnCheckClickItem(itemBG.gameObject); });
        // The name stores the index as a string, which OnCheckClickItem matches to find the index.
        itemBG.name = index + string.Empty;
        itemBG.gameObject.SetActive(true);
    }
    /// <summary>
    /// 选择时事件
    /// </summary>
    private void OnCheckClickItem(GameObject itemBG)
    {
        // Reads the text from a child named Item_Text, so the prefab's Text must use that name.
        mCurText.text = itemBG.transform.Find("Item_Text").GetComponent<Text>().text;

        if (onValueChange != null)
        {
            onValueChange(mCurText.text);
        }

        // The item is still readable after this call because Unity defers Destroy to the end of
        // the frame.
        CloseDropdown();

        if (onItemEvent != null)
        {
            // Converts the item name back to an index; a name of "2" matches i = 2.
            for (int i = 0; i < valueLists.Count; i++)
            {
                if (itemBG.name == i + string.Empty)
                {
                    onItemEvent(i);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 隐藏下拉框
    /// </summary>
    private void CloseDropdown()
    {
        hideImageBtn.gameObject.SetActive(false);

        for (int i = 0; i < mListViewGo.transform.childCount; i++)
        {
            int index = i;
            mListViewGo.transform.GetChild(i).GetComponent<Button>().onClick.RemoveListener(() => { OnCheckClickItem(mListViewGo.transform.GetChild(index).gameObject); });
            Destroy(mListViewGo.transform.GetChild(i).gameObject);
        }
        mListViewGo.SetActive(false);
    }
    /// <summary>
    /// 点击下拉一层级 
    /// </summary>
    void OnCheckNormal()
    {
        // Whether the list is active decides whether this click opens or closes it.
        if (mListViewGo.activeSelf)
        {
            CloseDropdown();
        }
        else
        {
            OpenDropDown();
        }
    }
}
