/*
 * Fills a profile panel from a RoomMember, with the head looked up from the numeric icon, and
 * closes it by the Game14ProfilePage key.
 */
namespace Game14
{
    using ClientProto;
    using UnityEngine;
    using UnityEngine.UI;

    // A seated player's profile: head, name and coins at the table.
    public class Game14ProfilePage : MonoBehaviour
    {
        [SerializeField]
        private Image mHeadImage;

        [SerializeField]
        private Text mNameText;

        [SerializeField]
        private Text mCoinText;

        [SerializeField]
        private Button mCloseButton;

        private void Awake()
        {
            // The key must match the one the page was shown under.
            this.mCloseButton.onClick.AddListener(delegate { UIManager.HideUI("Game14ProfilePage"); });
        }

        public void OpenWindow(RoomMember member, int type)
        {
            // icon must be an integer string, or int.Parse throws.
            this.mHeadImage.sprite = GameHelper.GetHeadImageID(int.Parse(member.icon));
            this.mNameText.text = member.name;
            this.mCoinText.text = GameHelper.GetMoneyStr(member.jetton);
        }
    }
}
