using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace PointGame
{
    // A place for chips on the 3D table (a seat's stack, its bet, a pot): the amount drawn as up to three heaps of
    // chip meshes (Point3DController.CalcChipHeaps), labelled with the amount and the mark of the bet, and chips
    // flying to another place.
    sealed class Point3DChips : MonoBehaviour
    {
        /// <summary>
        /// Height step between the chips of one heap: chip j sits at j * 0.02.
        /// </summary>
        private const float CHIP_HEIGHT = 0.02f;
        private const float FLY_TIME = 0.4f;

        [SerializeField] private Transform[] m_Heaps;
        [SerializeField] private GameObject m_ChipTemplate;
        [SerializeField] private TextMesh m_Label;

        private Point3DController _controller;
        private long _amount;
        private string _mark = string.Empty;
        private readonly List<GameObject> _chips = new List<GameObject>();
        private readonly List<Tween> _flying = new List<Tween>();

        internal void Init(Point3DController controller)
        {
            _controller = controller;
        }

        internal void Hide()
        {
            gameObject.SetActive(false);
        }

        internal void Show()
        {
            gameObject.SetActive(true);
        }

        internal void Clear()
        {
            SetMarkedAmount(UIPointPlayerChip.ChipType.NONE, 0);
        }

        internal void SetMarkedAmount(UIPointPlayerChip.ChipType state, long amount)
        {
            // NONE gives no mark; any other type shows its enum name.
            _mark = state == UIPointPlayerChip.ChipType.NONE ? string.Empty : state.ToString();
            SetAmount(amount);
        }

        internal void SetAmount(long amount)
        {
            _amount = amount;
            // For mark "CALL" and 500, the label is "CALL" followed by the money text. With no
            // mark and 0, the label is empty.
            m_Label.text = (_mark + " " + (amount > 0 ? GameHelper.GetMoneyStr(amount) : string.Empty)).Trim();
            // The chips are rebuilt from scratch on every call.
            foreach (GameObject chip in _chips)
            {
                Destroy(chip);
            }
            _chips.Clear();
            long[] heaps;
            Mesh[][] meshes;
            _controller.CalcChipHeaps(amount, out heaps, out meshes);
            for (int i = 0; i < meshes.Length; i++)
            {
                // A heap with null meshes draws nothing. m_Heaps needs as many entries as
                // CalcChipHeaps returns heaps, which is at most three.
                for (int j = 0; meshes[i] != null && j < meshes[i].Length; j++)
                {
                    _chips.Add(NewChip(meshes[i][j], m_Heaps[i], new Vector3(0, j * CHIP_HEIGHT, 0)));
                }
            }
        }

        // Where chips that fly here land: on a heap, or (past the last heap) in the middle of the place.
        internal Vector3 GetLandingPoint(int heap)
        {
            // Callers pass an index past the last heap to get the place's own position.
            return heap < m_Heaps.Length ? m_Heaps[heap].position : transform.position;
        }

        // Chips of a stack fly to the target; the stack keeps what is left.
        internal void FlyFromStack(long stack, bool animate, Vector3 target, Action<bool> onDone)
        {
            SetAmount(stack);
            Fly(animate, target, onDone);
        }

        // The whole heap flies to the target (nothing flies from an empty place).
        internal void FlyAll(bool animate, Vector3 target, Action<bool> onDone)
        {
            // An empty place reports false at once and nothing flies.
            if (_amount <= 0)
            {
                onDone(false);
                return;
            }
            Clear();
            Fly(animate, target, onDone);
        }

        // Chips in flight land at once.
        internal void LandFlyingChips()
        {
            // Iterates over a copy, because Kill(true) completes each tween and its OnComplete
            // removes it from _flying.
            foreach (Tween tween in _flying.ToArray())
            {
                tween.Kill(true);
            }
        }

        private void Fly(bool animate, Vector3 target, Action<bool> onDone)
        {
            // Without animation, onDone(true) runs at once, before the caller's next line.
            if (!animate)
            {
                onDone(true);
                return;
            }
            GameObject flyer = NewChip(m_ChipTemplate.GetComponent<MeshFilter>().sharedMesh, transform, Vector3.zero);
            // Declared before it is assigned so the completion handler can remove its own tween.
            Tween tween = null;
            tween = flyer.transform.DOMove(target, FLY_TIME).OnComplete(() =>
            {
                _flying.Remove(tween);
                Destroy(flyer);
                onDone(true);
            });
            _flying.Add(tween);
        }

        private GameObject NewChip(Mesh mesh, Transform heap, Vector3 offset)
        {
            GameObject chip = Instantiate(m_ChipTemplate, heap);
            chip.name = heap == transform ? "FlyingChip" : "Chip";
            chip.transform.localPosition = offset;
            chip.GetComponent<MeshFilter>().sharedMesh = mesh;
            chip.SetActive(true);
            return chip;
        }
    }
}
