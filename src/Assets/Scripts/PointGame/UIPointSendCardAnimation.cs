using UnityEngine;

namespace PointGame
{
    // The back of a dealt hand beside a 2D seat: shown when the seat is dealt, gone when its tiles go back.
    public class UIPointSendCardAnimation : MonoBehaviour
    {
        /// <summary>
        /// Dealt or not is only the object's active flag; nothing is animated here.
        /// </summary>
        public void Update2SendCard()
        {
            gameObject.SetActive(true);
        }

        public void Update2BackCard()
        {
            gameObject.SetActive(false);
        }
    }
}
