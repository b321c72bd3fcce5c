using DG.Tweening;
using UnityEngine;

namespace PointGame
{
    // A seat's four tiles on the 3D table: dealt from the middle deck to the seat, face down or (the player's own)
    // face up, turned at the show-down, gathered back to the middle. A double click on the own face-down tile asks
    // the server to show it.
    sealed class Point3DCard : MonoBehaviour
    {
        /// <summary>
        /// Seconds a tile takes to move to its seat and back to the middle.
        /// </summary>
        private const float DEAL_TIME = 0.3f;

        [SerializeField] private MeshFilter[] m_Tiles;
        [SerializeField] private Mesh m_BackMesh;

        private Point3DController _controller;
        private int _seat;
        private int _dealt;
        private Vector3[] _homes;
        /// <summary>
        /// -1 marks a tile as face down; Show uses the back mesh for any negative value.
        /// </summary>
        private readonly int[] _values = { -1, -1, -1, -1 };

        internal void Init(int seat, Point3DController controller)
        {
            _seat = seat;
            _controller = controller;
            // The seat places are read only on the first call, from where the tiles stand at that
            // moment. Later calls keep them, so the tiles must be at their seats before the first
            // Init.
            if (_homes == null)
            {
                _homes = new Vector3[m_Tiles.Length];
                for (int i = 0; i < m_Tiles.Length; i++)
                {
                    _homes[i] = m_Tiles[i].transform.position;
                    m_Tiles[i].GetComponent<Point3DCardClick>().onDoubleClick = controller.RequestShowLastCard;
                }
            }
        }

        internal void ShowSeat()
        {
            gameObject.SetActive(true);
        }

        internal void HideSeat()
        {
            gameObject.SetActive(false);
        }

        internal void SetSeat(int seat)
        {
            _seat = seat;
        }

        // The tiles go back to the middle (stacked at the middle's place midIndex) and are no more the seat's.
        internal void ReturnToMiddle(int midIndex, Vector3 midPos, bool animate)
        {
            // With _dealt at 0, UpdateInMiddle holds the tiles at the middle again until the next
            // deal.
            _dealt = 0;
            for (int i = 0; i < m_Tiles.Length; i++)
            {
                _values[i] = -1;
                GameObject tile = m_Tiles[i].gameObject;
                tile.GetComponent<Point3DCardClick>().Deactivate();
                // Hidden tiles jump instead of flying. A flying tile is hidden only when its move
                // ends.
                if (animate && tile.activeSelf)
                {
                    tile.transform.DOMove(midPos, DEAL_TIME).OnComplete(() => tile.SetActive(false));
                }
                else
                {
                    tile.transform.position = midPos;
                    tile.SetActive(false);
                }
            }
        }

        // True once the seat has tiles out of the middle; else they stay at the middle's place.
        internal bool UpdateInMiddle(int midIndex, Vector3 midPos)
        {
            if (_dealt > 0)
            {
                return true;
            }
            foreach (MeshFilter tile in m_Tiles)
            {
                tile.transform.position = midPos;
            }
            return false;
        }

        internal void HideUndealtTiles()
        {
            // Tiles from _dealt onward are hidden; tiles already dealt stay shown.
            for (int i = _dealt; i < m_Tiles.Length; i++)
            {
                m_Tiles[i].gameObject.SetActive(false);
            }
        }

        // Deals tiles start..start+count-1 to the seat, after delay (and totalDelay for each tile after the first).
        internal void DealTiles(bool animate, int start, int count, bool delayed, float delay, float totalDelay, bool isMyCardsFaceUp, bool selfInvolved)
        {
            for (int i = start; i < start + count && i < m_Tiles.Length; i++)
            {
                MeshFilter tile = m_Tiles[i];
                tile.gameObject.SetActive(true);
                Show(i);
                // Only the own seat (0) can be double-clicked, and only when the own chair is in
                // the deal and its tiles are still face down.
                if (_seat == 0 && selfInvolved && !isMyCardsFaceUp)
                {
                    tile.GetComponent<Point3DCardClick>().Activate();
                }
                if (animate)
                {
                    // Example: start 0, delay 0.5 and totalDelay 1 start tile 0 at 0.5 s, tile 1
                    // at 1.5 s and tile 2 at 2.5 s.
                    tile.transform.DOMove(_homes[i], DEAL_TIME).SetDelay(delayed ? delay + (i - start) * totalDelay : 0f);
                }
                else
                {
                    tile.transform.position = _homes[i];
                }
            }
            // Max keeps the count from dropping when earlier tiles are dealt again: with _dealt at
            // 4, a deal of tiles 0..1 leaves it at 4.
            _dealt = Mathf.Max(_dealt, start + count);
        }

        internal void SetMyCards(int[] myCards)
        {
            for (int i = 0; i < myCards.Length && i < m_Tiles.Length; i++)
            {
                _values[i] = myCards[i];
                Show(i);
            }
        }

        // The hand as it is, face up, without moving.
        internal void ShowHand(int[] cards, int count)
        {
            PlaceTilesAtSeat(0, count, false);
            TurnFaceUp(cards, false);
            _dealt = count;
        }

        // Tiles start..start+count-1 at the seat, to be turned.
        internal void PlaceTilesAtSeat(int start, int count, bool animate)
        {
            for (int i = start; i < start + count && i < m_Tiles.Length; i++)
            {
                m_Tiles[i].gameObject.SetActive(true);
                m_Tiles[i].transform.position = _homes[i];
            }
        }

        // The tiles turn face up.
        internal void TurnFaceUp(int[] cards, bool highlight)
        {
            for (int i = 0; i < cards.Length && i < m_Tiles.Length; i++)
            {
                _values[i] = cards[i];
                Show(i);
                m_Tiles[i].GetComponent<Point3DCardClick>().Deactivate();
            }
        }

        // The last tile turns face up.
        internal void ShowLastCard(int card, bool first, bool second, bool third)
        {
            // Always the seat's last tile, whether it was dealt or not.
            int last = m_Tiles.Length - 1;
            _values[last] = card;
            Show(last);
            m_Tiles[last].GetComponent<Point3DCardClick>().Deactivate();
        }

        private void Show(int i)
        {
            // Init must run first, because face values take their mesh from _controller.
            m_Tiles[i].sharedMesh = _values[i] >= 0 ? _controller.GetCardMesh(_values[i]) : m_BackMesh;
        }
    }
}
