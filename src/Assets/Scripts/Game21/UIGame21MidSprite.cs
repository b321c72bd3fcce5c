/*
 * Shows the board as text, one column of symbols per section. StartDrop runs a timed sequence: the
 * board settles, then each winning group in turn marks its cells as exploded and adds its score to
 * the running win, then the round settles. onDropStatusChange reports each phase and onDropOver
 * reports the end. Between phases it waits DropInterval. The board is a private copy of the
 * columns, indexed by a symbol's posx (column) and then posy.
 */
using System;
using System.Collections;
using System.Linq;
using BirdsPartyProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    // The board: columns of symbols. A drop shows the board, then each winning group explodes in turn (its symbols
    // leave their columns and the ones above fall down), then the round settles. The progress track sits beside it.
    class UIGame21MidSprite : MonoBehaviour
    {
        internal enum EnDropStatus
        {
            Default,
            Drop,
            Explosion,
            Settlement,
        }

        private const float DropInterval = 0.5f;
        // A cell whose symbol exploded: the ones above it have fallen down (a group names cells by the message's places).
        private const int Exploded = -1;

        [SerializeField]
        private Text mBoardText;
        [SerializeField]
        private Text mProgressText;
        [SerializeField]
        private RectTransform mFlyFrom;
        [SerializeField]
        private RectTransform mFlyTo;

        private int[][] mShowData = new int[0][];
        private Coroutine mDropCor;

        internal event Action onDropOver;
        internal event Action<long, int, int> onSpriteExplosion;
        internal event Action<EnDropStatus> onDropStatusChange;

        internal EnDropStatus DropStatus { get; private set; }

        internal void Init()
        {
            ResetView();
        }

        internal void SetShowData(int[][] showData)
        {
            // Each column is cloned, so marking explosions never changes the caller's arrays. A
            // null column becomes empty.
            mShowData = showData.Select(c => c == null ? new int[0] : (int[])c.Clone()).ToArray();
            ShowBoard();
        }

        internal void StartDrop(DelSymbolList[] delInfo, long totalWin, int stageSymbol, long startWin, int bet)
        {
            if (mDropCor != null)
            {
                StopCoroutine(mDropCor);
            }
            // A null group list still runs the Drop, Settlement and Default phases and ends with
            // onDropOver.
            mDropCor = StartCoroutine(Drop(delInfo ?? new DelSymbolList[0], stageSymbol, startWin));
        }

        /// <summary>
        /// With n groups the sequence waits (n + 2) × DropInterval. For 2 groups that is 2 s.
        /// </summary>
        private IEnumerator Drop(DelSymbolList[] delInfo, int stageSymbol, long win)
        {
            SetStatus(EnDropStatus.Drop);
            yield return new WaitForSeconds(DropInterval);
            foreach (DelSymbolList del in delInfo)
            {
                SetStatus(EnDropStatus.Explosion);
                // The stage symbols are counted before the cells are marked, because a marked cell
                // no longer reads as its symbol.
                int symbolCount = del.allPoint.Count(p => Symbol(p) == stageSymbol);
                // Only cells still on the board are marked. Positions outside it and cells that
                // already exploded read as -1.
                foreach (SymbolInfo p in del.allPoint.Where(p => Symbol(p) >= 0))
                {
                    mShowData[p.posx][p.posy] = Exploded;
                }
                // The win accumulates from startWin. Starting at 100 with group scores 20 and 30,
                // listeners receive 120 and then 150.
                win += del.winScore;
                if (onSpriteExplosion != null)
                {
                    // The second value counts every point in the group, including any that were
                    // not marked.
                    onSpriteExplosion(win, del.allPoint.Length, symbolCount);
                }
                ShowBoard();
                yield return new WaitForSeconds(DropInterval);
            }
            SetStatus(EnDropStatus.Settlement);
            yield return new WaitForSeconds(DropInterval);
            // The handle is cleared before onDropOver runs, so a listener that starts the next
            // drop from it keeps its own new handle.
            mDropCor = null;
            SetStatus(EnDropStatus.Default);
            if (onDropOver != null)
            {
                onDropOver();
            }
        }

        private int Symbol(SymbolInfo p)
        {
            // Returns -1 for a posx past the last column or a posy past that column's end.
            return p.posx < mShowData.Length && p.posy < mShowData[p.posx].Length ? mShowData[p.posx][p.posy] : -1;
        }

        private void SetStatus(EnDropStatus status)
        {
            DropStatus = status;
            if (onDropStatusChange != null)
            {
                onDropStatusChange(status);
            }
        }

        private void ShowBoard()
        {
            mBoardText.text = string.Join(" | ", mShowData.Select(column => string.Join(" ", column.Where(s => s != Exploded))));
        }

        // Lights the cell at index of the track (counted from its end) in the colour of the level.
        internal void LightProgress(int index, int level)
        {
            mProgressText.text = "L" + level + " cell " + index + " lit";
        }

        // The track is lit up to index in the colour of the level.
        internal void SetProgress(int index, int level)
        {
            // A negative index is shown as 0.
            mProgressText.text = "L" + level + " " + Math.Max(index, 0);
        }

        internal void ResetView()
        {
            // A running drop is stopped without raising onDropOver or onDropStatusChange. The
            // board data is left as it was.
            if (mDropCor != null)
            {
                StopCoroutine(mDropCor);
                mDropCor = null;
            }
            DropStatus = EnDropStatus.Default;
        }

        internal float GetDropInterval()
        {
            return DropInterval;
        }

        internal IEnumerator PlayResetBoard()
        {
            // After this the board is empty, so a drop before the next SetShowData marks nothing.
            mShowData = new int[0][];
            ShowBoard();
            yield return new WaitForSeconds(DropInterval);
        }

        internal ValueTuple<Vector3, Vector3> GetFreeGameFlyPos()
        {
            // The two positions are in world space.
            return new ValueTuple<Vector3, Vector3>(mFlyFrom.position, mFlyTo.position);
        }

        internal void HideAllSymbol()
        {
            mBoardText.text = string.Empty;
        }
    }
}
