/*
 * Shows a message box and reports which button was pressed: InitMessageBoxPage sets the texts,
 * decides whether No is visible and stores the callback, then either button hides the page through
 * UIManager before passing OK or Cancel to that callback.
 */
using UnityEngine;
using UnityEngine.UI;

public enum enMessageBoxType
{
    enMessageBoxType_OK,
    enMessageBoxType_OK_CACNEL,
    enMessageBoxType_OK_NO_CLOSE,
}

public enum enConfirmSelected
{
    enMessageBoxType_OK,
    enMessageBoxType_Cancel,
}

public delegate void OnConfirmSelectedDelegate(enConfirmSelected selected);

// The message box: a title, a text, and OK (or Yes and No) that hand the choice to the caller.
public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField]
    private Text mTitleText;
    [SerializeField]
    private Text mContentText;
    [SerializeField]
    private Button mYesButton;
    [SerializeField]
    private Button mNoButton;

    private OnConfirmSelectedDelegate mOnConfirm;

    private void Awake()
    {
        // The buttons are wired once here, so each later InitMessageBoxPage only swaps the stored
        // callback and never stacks listeners.
        mYesButton.onClick.AddListener(() => Choose(enConfirmSelected.enMessageBoxType_OK));
        mNoButton.onClick.AddListener(() => Choose(enConfirmSelected.enMessageBoxType_Cancel));
    }

    public void InitMessageBoxPage(enMessageBoxType type, string title, string content, OnConfirmSelectedDelegate onConfirm)
    {
        mTitleText.text = title;
        mContentText.text = content;
        // Only OK_CACNEL shows No; OK and OK_NO_CLOSE leave Yes as the only button.
        mNoButton.gameObject.SetActive(type == enMessageBoxType.enMessageBoxType_OK_CACNEL);
        mOnConfirm = onConfirm;
    }

    private void Choose(enConfirmSelected selected)
    {
        UIManager.HideUI(UIManager.GetMessageBoxPageType());
        // A null callback is allowed; the page is still hidden.
        if (mOnConfirm != null)
        {
            mOnConfirm(selected);
        }
    }
}
