/*
 * Number pad that builds a non-negative long from digit buttons and hands it to onInputOk when OK
 * is pressed. Init must run exactly once before use, because each call adds another set of
 * listeners; the take-coin page calls it in Start and clears the pad with ClearNumText before each
 * showing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UITakeCoinInputNumPage : MonoBehaviour
{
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

    //现在数量
    private long mNowNum;

    public delegate void DelOkBtnEvent(long tempNum);
    public DelOkBtnEvent onInputOk;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Init()
    {

        for (int i = 0; i < mNumberButton.Length; i++)
        {
            // Each button's GameObject name is parsed as the digit it adds, so the names must be
            // digits.
            EventTriggerListener.Get(mNumberButton[i].gameObject).onClick += OnNumClick;
        }

        mCloseBtn.onClick.AddListener(ClickCloseBtn);

        mOkBtn.onClick.AddListener(ClickOkBtn);

        mDeleteBtn.onClick.AddListener(ClickDeleteBtn);

        mNumText.text = string.Empty;
    }

    void ClickDeleteBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        // Drops the last digit: 1234 becomes 123.
        mNowNum = mNowNum / 10;
        UpdateNumText();
    }

    void ClickOkBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        // The pad hides before the callback runs, so the callback sees it closed.
        gameObject.SetActive(false);
        if (onInputOk != null)
        {
            onInputOk(mNowNum);
        }
    }

    void OnNumClick(GameObject go, PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        // Input is capped by the length of the displayed text, 18 characters.
        if (mNumText.text.Length < 18)
        {
            int num = int.Parse(go.name);

            // Appends the digit: 12 followed by 3 gives 123.
            mNowNum = mNowNum * 10 + num;
            UpdateNumText();
        }
        else
        {
            return;
        }
    }

    void ClickCloseBtn()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySoundByKey(SOUND_IDX_LIST.SND_UI_COMMON_BUTTON1);
        gameObject.SetActive(false);
    }

    void UpdateNumText()
    {
        // Zero shows as empty text rather than as 0.
        if (mNowNum == 0)
        {
            mNumText.text = string.Empty;
        }
        else
        {
            mNumText.text = NumberUtils.GetShortageNum(mNowNum);
        }
    }

    public void ClearNumText()
    {
        mNowNum = 0;
        UpdateNumText();
    }
}
