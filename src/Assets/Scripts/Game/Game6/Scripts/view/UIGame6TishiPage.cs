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

        public MessageBoxCallback mCallback;

        private void HandleOkEvent()
        {
            SoundManager.GetInstance().Play(AudioID.SensorZhongnei);
            if (mCallback != null)
            {
                mCallback(MessageReturnType.OK);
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
        public void OpenMessageBox(MessageBoxType type, string title, string content, MessageBoxCallback Callback)
        {
            mCallback = Callback;

            mTitleText.text = title;
            mContentText.text = content;

            if (type == MessageBoxType.enMessageBoxType_OK)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_CANCEL)
            {
                mOkButton.gameObject.SetActive(true);
                mCancelButton.gameObject.SetActive(true);
                mSingleOkButton.gameObject.SetActive(false);
            }
            else if (type == MessageBoxType.enMessageBoxType_OK_NO_CLOSE)
            {
                mOkButton.gameObject.SetActive(false);
                mCancelButton.gameObject.SetActive(false);
                mSingleOkButton.gameObject.SetActive(true);
                mCloseButton.gameObject.SetActive(false);
            }
        }

        private new void OnDestroy()
        {
            base.OnDestroy();
            mCloseButton = null;
            mOkButton = null;
            mSingleOkButton = null;
            mCancelButton = null;
            mTitleText = null;
            mContentText = null;
            mCallback = null;
        }

        private void HandleCloseEvent()
        {
            SoundManager.GetInstance().Play(AudioID.SensorZhongnei);
            UIGame6Manager.CloseWindow(UIGame6Config.S_GAME6_TISHIPAGE);
        }

        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mOkButton.onClick.AddListener(HandleOkEvent);
            mSingleOkButton.onClick.AddListener(HandleSingleOkEvent);
            mCancelButton.onClick.AddListener(HandleCancelEvent);
        }

        private void HandleSingleOkEvent()
        {
            SoundManager.GetInstance().Play(AudioID.SensorZhongnei);
            if (mCallback != null)
            {
                mCallback(MessageReturnType.OK);
            }
        }

        private void HandleCancelEvent()
        {
            SoundManager.GetInstance().Play(AudioID.SensorZhongnei);
            if (mCallback != null)
            {
                mCallback(MessageReturnType.CANCEL);
            }
        }
    }
}
