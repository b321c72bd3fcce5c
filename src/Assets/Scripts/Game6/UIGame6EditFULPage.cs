using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    // The FUL rank's choice (A to K): the current one can't be chosen again; a choice goes to the server, whose
    // answer closes the page.
    public class UIGame6EditFULPage : MonoBehaviour
    {
        [SerializeField] private Button[] mRankButtons;
        [SerializeField] private Button mCloseButton;

        private void Start()
        {
            for (int i = 0; i < mRankButtons.Length; i++)
            {
                // The rank is copied on each pass; a lambda capturing the shared loop variable
                // would make every button send Length + 1.
                int rank = i + 1;
                mRankButtons[i].onClick.AddListener(() => UIGame6Root.GetInstance().SendFullCard(rank));
            }
            mCloseButton.onClick.AddListener(() => UIManager.HideUI(UIGame6Config.S_GAME6_EDITFULPAGE));
        }

        public void OpenEditFULPage(int curFul)
        {
            for (int i = 0; i < mRankButtons.Length; i++)
            {
                mRankButtons[i].interactable = i + 1 != curFul;
            }
        }
    }
}
