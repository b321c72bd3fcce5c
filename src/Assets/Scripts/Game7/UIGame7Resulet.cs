/*
 * SetResult writes the ball and the win or loss; Show and Hide toggle the panel and the win art.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    // The round's result: the ball in its colour, the player's win or loss, and the win art.
    public class UIGame7Resulet : MonoBehaviour
    {
        [SerializeField]
        private GameObject mPanelGo;
        [SerializeField]
        private Text mBallText;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private GameObject mWinGo;

        public void SetResult(bool win, int ball, long winLose, bool hasBet)
        {
            enTableType type = UIGame7Root.Instance.CurTableType;
            // On the 50 cloth ball 50 reads 0, coloured blue like every number there.
            int number = type == enTableType.T50 && ball == 50 ? 0 : ball;
            mBallText.text = number.ToString();
            mBallText.color = UIGame7Config.GetNumberColor(type, number);
            // No bet leaves the text blank; a win gets a "+" before the amount.
            mWinLoseText.text = hasBet ? (win ? "+" : string.Empty) + GameHelper.GetMoneyStr(winLose) : string.Empty;
        }

        public void Show(bool showWin)
        {
            mPanelGo.SetActive(true);
            mWinGo.SetActive(showWin);
        }

        public void Hide()
        {
            mPanelGo.SetActive(false);
        }
    }
}
