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

        // The panel stays active for the seats to find it; without a player its texts hide.
        private void Awake()
        {
            SetUIData();
        }

        public void SetUIData()
        {
            SetUIData(null);
        }

        /// <summary>
        /// Null hides both texts but leaves their last values in place. A member fills in its name
        /// and its jetton, formatted by GameHelper.GetMoneyStr.
        /// </summary>
        public void SetUIData(ClientProto.RoomMember member)
        {
            mNameText.gameObject.SetActive(member != null);
            mChipText.gameObject.SetActive(member != null);
            if (member != null)
            {
                mNameText.text = member.name;
                mChipText.text = GameHelper.GetMoneyStr(member.jetton);
            }
        }
    }
}
