using UnityEngine;
using UnityEngine.UI;

// A seated player's profile, opened by a click on the head.
public class UIGame4ProfilePage : MonoBehaviour
{
    [SerializeField] private Text mNameText;
    [SerializeField] private Text mChipsText;

    public void initData(ClientProto.RoomMember member)
    {
        mNameText.text = member.name;
        mChipsText.text = GameHelper.GetMoneyStr(member.jetton);
    }

    public void OnClickHide()
    {
        UIManager.HideUI(UserManager.PROFILE_PAGE);
    }
}
