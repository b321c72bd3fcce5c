/*
 * Generic message box with a title, content and up to four buttons. OpenMessageBox stores the
 * caller's callback, fills the texts and chooses which buttons are visible from the box type. OK
 * and single OK both report enMessageBoxType_OK to the callback, and Cancel reports
 * enMessageBoxType_Cancel. Close only hides the page through UIManager. Button listeners are added
 * in OnEnable and removed in OnDisable, so repeated showing does not stack handlers.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6TishiPage : UIGame6DialogBase
    {

        [SerializeField] private Button mCloseButton;
        [SerializeField] private Button mOkButton;
        [SerializeField] public Button mSingleOkButton;
        [SerializeField] private Button mCancelButton;
        [SerializeField] private Text mTitleText;
        [SerializeField] private Text mContentText;

        /// <summary>
        /// Set by OpenMessageBox and cleared in OnDestroy. While it is null, OK and Cancel only
        /// play the sound.
        /// </summary>
        public OnConfirmSelectedDelegate mCallback;

        /// <summary>
        /// The page stays open after this call unless the callback closes it. The same holds for
        /// the single OK and Cancel handlers.
        /// </summary>
        private void HandleOkEvent()
        {
            SoundManager.GetInstance().PlaySoundByKey(PokerSound.SensorZhongnei);
            if (mCallback != null)
            {
                mCallback(enConfirmSelected.enMessageBoxType_OK);
            }
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mOkButton.onClick.RemoveListener(HandleOkEvent);
            mSingleOkButton.onClick.RemoveListener(HandleSingleOkEvent);
            mCancelButton.onClick.RemoveListener(HandleCancelEvent);
        }

        private new void Start()
        {
            base.Start();


        }
        /// <summary>  
        /// 打开消息框界面
        /// </summary>  
        public void OpenMessageBox(enMessageBoxType type, string title, string content, OnConfirmSelectedDelegate Callback)
        {
            mCallback = Callback;

            mTitleText.text = title;
            mContentText.text = content;

            // A type that matches none of the three branches leaves button visibility as it was
            // from the previous call.
            if (type == enMessageBoxType.enMessageBoxType_OK)
            {
                // With a plain OK box, the single OK button and close are shown, and the paired OK
                // and Cancel are hidden.
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(true);
            }
            else if (type == enMessageBoxType.enMessageBoxType_OK_CACNEL)
            {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
                mCloseButton.gameObject.SetActive(true);
            }
            else if (type == enMessageBoxType.enMessageBoxType_OK_NO_CLOSE)
            {
                // The no-close type also hides the close button, so the single OK is the only way
                // to answer.
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }

        private new void OnDestroy()
        {
            base.OnDestroy();
            // References are dropped after base cleanup. Clearing the callback keeps this page
            // from holding the caller's object.
            mCloseButton = null;
            mOkButton = null;
            mSingleOkButton = null;
            mCancelButton = null;
            mTitleText = null;
            mContentText = null;
            mCallback = null;
        }

        /// <summary>
        /// Close never invokes mCallback, so a caller gets no result when the box is dismissed this
        /// way.
        /// </summary>
        private void HandleCloseEvent()
        {
            SoundManager.GetInstance().PlaySoundByKey(PokerSound.SensorZhongnei);
            UIManager.HideUI(UIGame6Config.S_GAME6_TISHIPAGE);
        }

        /// <summary>
        /// Paired with OnDisable. Each enable adds one listener per button and each disable removes
        /// it, so reactivating the page keeps a single registration.
        /// </summary>
        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mOkButton.onClick.AddListener(HandleOkEvent);
            mSingleOkButton.onClick.AddListener(HandleSingleOkEvent);
            mCancelButton.onClick.AddListener(HandleCancelEvent);
        }

        private void HandleSingleOkEvent()
        {
            SoundManager.GetInstance().PlaySoundByKey(PokerSound.SensorZhongnei);
            if (mCallback != null)
            {
                mCallback(enConfirmSelected.enMessageBoxType_OK);
            }
        }

        private void HandleCancelEvent()
        {
            SoundManager.GetInstance().PlaySoundByKey(PokerSound.SensorZhongnei);
            if (mCallback != null)
            {
                mCallback(enConfirmSelected.enMessageBoxType_Cancel);
            }
        }
    }
}
