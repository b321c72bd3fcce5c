using UnityEngine;

namespace PointGame
{
    // A seat's hand name in the hand history (the winner's hand).
    public class UIPointPlayerResult : MonoBehaviour
    {
        [SerializeField]
        private TextMesh mLevelText;

        /// <summary>
        /// The text is set even when show is false, so a hidden seat keeps the last hand name until
        /// ResetUI blanks it.
        /// </summary>
        public void SetUIInRollPage(bool show, string levelName)
        {
            gameObject.SetActive(show);
            mLevelText.text = levelName;
        }

        public void ResetUI()
        {
            gameObject.SetActive(false);
            mLevelText.text = string.Empty;
        }
    }
}
