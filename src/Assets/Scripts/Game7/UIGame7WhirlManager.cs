using UnityEngine;

namespace Game7
{
    // The layout of the table for a landscape (horizontal) or a portrait (vertical) screen: it shows the parts of one.
    public class UIGame7WhirlManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] mHorizontalGos;
        [SerializeField]
        private GameObject[] mVerticalGos;

        private enSceneStatus mCurStatus;

        /// <summary>
        /// Always applies the layout, even if the status is unchanged, so the objects start in a
        /// known state.
        /// </summary>
        public void InitWhirl(enTableType type, enSceneStatus status)
        {
            mCurStatus = status;
            ShowLayout();
        }

        public enSceneStatus GetCurScenceStatus()
        {
            return mCurStatus;
        }

        // True if the layout changed.
        public bool ChangeWhirl(enSceneStatus status)
        {
            // The objects are left alone when the status has not changed.
            if (status == mCurStatus)
                return false;
            mCurStatus = status;
            ShowLayout();
            return true;
        }

        private void ShowLayout()
        {
            // A status other than the two screen values hides both groups.
            foreach (GameObject go in mHorizontalGos)
                go.SetActive(mCurStatus == enSceneStatus.HorizontalScreen);
            foreach (GameObject go in mVerticalGos)
                go.SetActive(mCurStatus == enSceneStatus.VerticalScreen);
        }
    }
}
