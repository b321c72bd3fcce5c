/*
 * A confirmation box: OpenBox fills the title and text, keeps the OK action and shows the box; OK
 * closes it and then runs the action, while Cancel only closes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // A box asking the player to confirm (leaving the table): OK does it, Cancel closes the box.
    public class UIGame7Box : MonoBehaviour
    {
        [SerializeField]
        private GameObject mBoxGo;
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mContentText;
        [SerializeField]
        private Button mOkBtn;
        [SerializeField]
        private Button mCancelBtn;

        /// <summary>
        /// Kept from the last OpenBox and run on each OK until another OpenBox replaces it.
        /// </summary>
        private Action mOnOk;

        public bool IsOpen
        {
            get { return mBoxGo.activeSelf; }
        }

        private void Awake()
        {
            mOkBtn.onClick.AddListener(() =>
            {
                // Closing before the action lets the action open the box again and leave it
                // showing.
                CloseBox();
                if (mOnOk != null)
                    mOnOk();
            });
            mCancelBtn.onClick.AddListener(CloseBox);
        }

        public void OpenBox(string title, string content, Action onOk)
        {
            mTitleText.text = title;
            mContentText.text = content;
            mOnOk = onOk;
            mBoxGo.SetActive(true);
        }

        public void CloseBox()
        {
            mBoxGo.SetActive(false);
        }
    }
}
