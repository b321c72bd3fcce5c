using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Evrolia {
    /// <summary>
    /// A card of the dragons carousel: a click hands its index to the carousel; the cards beside the centre one are
    /// smaller and dimmed by their mask.
    /// </summary>
    internal sealed class ViewForDragonsItem : MonoBehaviour, IPointerClickHandler {
        [SerializeField] private GameObject m_Mask;

        [SerializeField] private float m_SideScale = 0.8f;

        private int _index;
        /// <summary>
        /// Set by Init; a click before Init does nothing.
        /// </summary>
        private Action<int> _onClick;

        internal void Init(int index, Action<int> onClick) {
            _index = index;
            _onClick = onClick;
        }

        /// <summary>
        /// offset is not used. The centre card is full size and unmasked, and every other card is
        /// scaled by m_SideScale and masked. m_Mask is used without a null check, so it must be
        /// assigned.
        /// </summary>
        internal void RefreshByPage(int pageIndex, float offset) {
            bool isCenter = pageIndex == _index;
            transform.localScale = Vector3.one * (isCenter ? 1f : m_SideScale);
            m_Mask.SetActive(!isCenter);
        }

        public void OnPointerClick(PointerEventData eventData) {
            if (_onClick != null) {
                _onClick(_index);
            }
        }
    }
}
