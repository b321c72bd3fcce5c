using LotteryProto;
using UnityEngine;
using UnityEngine.UI;

// The bets that the server took: how many, what they cost, and the balance after them, which the account follows.
public class UILotteryDetailsPage : MonoBehaviour
{
    [SerializeField]
    private Text mCountText;

    [SerializeField]
    private Text mTotalText;

    [SerializeField]
    private Text mBalanceText;

    public void PageRefreshData(SC_SUBS_SEND_BET infos)
    {
        // The total is the sum of every accepted stake, kept as long.
        long total = 0;
        foreach (oneBet bet in infos.bets)
        {
            total += bet.betJetton;
        }
        mCountText.text = infos.bets.Length.ToString();
        mTotalText.text = GameHelper.GetMoneyStr(total);
        mBalanceText.text = GameHelper.GetMoneyStr(infos.jetton);
        // The account's coins are set from the server balance, not worked out locally.
        LMMonoSingleton<LoginManager>.GetInstance().SetAllCoin(infos.jetton);
    }

    public void OnClickClose()
    {
        UIManager.HideUI("UILotteryDetailsPage");
    }
}
