using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    // The panel of a seated player's details (name and chips at the table), opened by a click on the seat.
    public class InfoDetailForPointGame : MonoBehaviour
    {
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mChipText;

        public void SetUIData()
        {
            gameObject.SetActive(false);
        }

        public void SetUIData(ClientProto.RoomMember member)
        {
            gameObject.SetActive(member != null);
            if (member != null)
            {
                mNameText.text = member.name;
                mChipText.text = GameHelper.GetMoneyStr(member.jetton);
            }
        }
    }
}
