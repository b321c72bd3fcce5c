/*
 * Turns a horizontal ScrollRect into a snapping pager over the active ViewForDragonsItem children
 * of its content, with optional page-indicator dots and left/right buttons. MyStart must be called
 * to size the content, compute each page's normalized position and build the dots; until then
 * _totalCount is 0 and Update does nothing. Drags, arrow buttons, dot clicks and item clicks only
 * set _curIndex and the _isDragEnd flag, and Update then eases the scroll position to that page.
 * While scrolling, OnScrollValueChanged works out the nearest page and passes it, with the
 * in-between offset, to every item and to the dots.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Evrolia {
    /// <summary>
    /// 控制龙之领域的脚本页面控制
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    internal sealed class ViewForDragons : MonoBehaviour, IBeginDragHandler,
        IEndDragHandler {
        [SerializeField] private Button m_LeftPageButton;

        [SerializeField] private Button m_RightPageButton;

        [SerializeField] private GameObject m_PointBtnPrefab;

        [SerializeField] private float m_ContenHeight = 500f;

        [SerializeField] private bool m_IsOpenRoomPage = true;

        private ScrollRect _scrollRect;
        private RectTransform _scrollContent;
        private float _startX;
        /// <summary>
        /// _willIndex is the page that becomes selected when MyStart runs.
        /// </summary>
        public int _curIndex;
        public int _willIndex;
        /// <summary>
        /// True while Update should ease the scroll toward _curIndex. Dragging clears it so the
        /// easing does not fight the pointer.
        /// </summary>
        private bool _isDragEnd;
        private int _totalCount;

        private ViewForDragonsItem[] _items;
        private Button[] _pointBtns;

        /// <summary>
        /// The normalized horizontal position of each page, evenly spaced from 0 to 1.
        /// </summary>
        private float[] _normalizedForPage;

        /// <summary>
        /// The fraction of one page that a drag must pass beyond whole pages to move one page
        /// further.
        /// </summary>
        private float _nextPageCount = 0.33f;
        /// <summary>
        /// Lerp factor per second used by Update.
        /// </summary>
        private float _recoverSpeed = 4f;
        /// <summary>
        /// The normalized distance between neighbouring pages.
        /// </summary>
        private float _normalizedForOneOffset;

        internal void MyStart() {
            _scrollRect = GetComponent<ScrollRect>();
            _scrollContent = _scrollRect.content;
            _scrollContent.anchoredPosition =
                new Vector2(0, 0);
            _scrollRect.onValueChanged.AddListener(OnScrollValueChanged);
            Init();
            _curIndex = _willIndex;
            _isDragEnd = true;
        }

        /// <summary>
        /// 滚动控件归一化位置
        /// </summary>
        private void OnScrollValueChanged(Vector2 normalizedPos) {
            float normalized_x = normalizedPos.x;
            // At or beyond either end nothing is refreshed, so items and dots keep their last page
            // state.
            if (normalized_x <= 0 || normalized_x >= 1) {
                return;
            }

            int pageIndex = 0;
            float offset = 0f;

            for (int i = 1; i < _normalizedForPage.Length; i++) {
                if (_normalizedForPage[i - 1] < normalized_x &&
                    normalized_x <= _normalizedForPage[i]) {
                    float normalized_offset = normalized_x -
                                              _normalizedForPage[i - 1];
                    // offset is the fraction of the way from page i-1 to page i. With 4 items
                    // (step 1/3), x=0.5 gives offset 0.5, so pageIndex is 1; it switches to 2 from
                    // an offset of about 0.5555.
                    offset = normalized_offset / _normalizedForOneOffset;
                    if (offset < 0.5555f) {
                        pageIndex = i - 1;
                    } else {
                        pageIndex = i;
                    }

                    break;
                }
            }

            for (int i = 0; i < _items.Length; i++) {
                _items[i].RefreshByPage(pageIndex, offset);
            }

            RefreshPointBtns(pageIndex);
        }

        private void OnEnable() {
            if (m_LeftPageButton != null) {
                m_LeftPageButton.onClick.AddListener(OnLeftPageClick);
            }

            if (m_RightPageButton != null) {
                m_RightPageButton.onClick.AddListener(OnRightPageClick);
            }
        }

        internal void JumpToPage(int index) {
            // Before Init has found any items there are no page positions to jump to.
            if (0 == _totalCount) {
                return;
            }

            _curIndex = Mathf.Clamp(index, 0, _totalCount - 1);
            _isDragEnd = true;
            // Sets the position directly, so the jump is instant. Update then finds the scroll
            // already in place and clears the flag.
            _scrollRect.horizontalNormalizedPosition =
                _normalizedForPage[_curIndex];
            RefreshPointBtns(_curIndex);
        }

        private void OnDestroy() {
            // Detaches the scroll listener added in MyStart and the dot listeners added in Init.
            if (_scrollRect != null) {
                _scrollRect.onValueChanged.RemoveListener(OnScrollValueChanged);
                _scrollRect = null;
            }

            if (_pointBtns != null) {
                for (int i = 0; i < _pointBtns.Length; i++) {
                    _pointBtns[i].onClick.RemoveAllListeners();
                }

                _pointBtns = null;
            }
        }

        /// <summary>
        /// 初始化子物体大小、位置、个数等
        /// </summary>
        private void Init() {
            // Only active children count as pages, and the first item's width is used for all of
            // them.
            _items = _scrollContent.GetComponentsInChildren<ViewForDragonsItem>(false);
            if (null == _items || 0 == _items.Length) {
                return;
            }

            _totalCount = _items.Length;

            float itemWidth = _items[0].gameObject.GetComponent<RectTransform>()
                .sizeDelta.x;
            _scrollContent.sizeDelta = new Vector2(
                _totalCount * itemWidth,
                m_ContenHeight);

            // Max keeps a single item from dividing by zero. For example, 4 items give 1/3, so the
            // pages sit at 0, 0.333, 0.667 and 1.
            _normalizedForOneOffset = 1f / Mathf.Max(1f, _totalCount - 1f);

            _normalizedForPage = new float[_items.Length];
            for (int i = 0; i < _items.Length; i++) {
                _items[i].Init(i, OnItemClick);

                _normalizedForPage[i] = _normalizedForOneOffset * i;
            }

            _scrollRect.normalizedPosition =
                new Vector2(_normalizedForPage[0], 0);

            for (int i = 0; i < _items.Length; i++) {
                _items[i].RefreshByPage(0, 0);
            }

            if (m_PointBtnPrefab != null) {
                _pointBtns = new Button[_totalCount];
                for (int i = 0; i < _totalCount; i++) {
                    // Each dot is a clone placed beside the prefab and named with its index, which
                    // OnPointBtnClick parses back.
                    int index = i;
                    var go = UnityEngine.Object.Instantiate(m_PointBtnPrefab,
                        m_PointBtnPrefab.transform.parent);
                    go.transform.localScale = Vector3.one;
                    go.SetActive(true);
                    go.name = index.ToString();
                    _pointBtns[index] = go.GetComponent<Button>();
                    _pointBtns[index].GetComponent<Button>().onClick
                        .AddListener(() => { OnPointBtnClick(go.name); });
                }

                RefreshPointBtns(0);
            }
        }

        private void OnLeftPageClick() {
            // The arrow buttons only move the target index; the dots update through
            // OnScrollValueChanged as Update scrolls.
            _curIndex--;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }

        private void OnDisable() {
            if (m_LeftPageButton != null) {
                // Clearing all listeners pairs with OnEnable, so re-enabling does not add the
                // handlers twice.
                m_LeftPageButton.onClick.RemoveAllListeners();
            }

            if (m_RightPageButton != null) {
                m_RightPageButton.onClick.RemoveAllListeners();
            }
        }

        public void OnBeginDrag(PointerEventData eventData) {
            _startX = _scrollRect.horizontalNormalizedPosition;
            _isDragEnd = false;
        }

        private void RefreshPointBtns(int index) {
            // Child 0 of each dot is its highlight: full scale for the selected index and zero for
            // all others. An out-of-range index changes nothing.
            if (_pointBtns != null && 0 <= index && index < _pointBtns.Length) {
                for (int i = 0; i < _pointBtns.Length; i++) {
                    if (i != index) {
                        _pointBtns[i].transform.GetChild(0).transform
                            .localScale =
                            Vector3.zero;
                    } else {
                        _pointBtns[i].transform.GetChild(0).transform
                            .localScale =
                            Vector3.one;
                    }
                }
            }
        }

        private void OnRightPageClick() {
            _curIndex++;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }

        internal int GetCurIndex() {
            return _curIndex;
        }

        private void OnPointBtnClick(string btnName) {
            int index = 0;
            if (int.TryParse(btnName, out index)) {
                if (0 <= index && index < _pointBtns.Length) {
                    RefreshPointBtns(index);
                    _curIndex = index;
                    _isDragEnd = true;
                }
            }
        }

        public void OnEndDrag(PointerEventData eventData) {
            // Whole pages dragged are added first, and then the remainder adds one more page if it
            // exceeds a third of a page. For example, with step 1/3, a drag of 0.5 adds
            // int(1.5)=1, leaves 0.1667, which is more than 0.111, and so moves 2 pages in total.
            float deltaX = _scrollRect.horizontalNormalizedPosition - _startX;

            if (Mathf.Abs(deltaX) > _normalizedForOneOffset) {
                _curIndex += (int)(deltaX / _normalizedForOneOffset);
            }

            deltaX %= _normalizedForOneOffset;
            var nextPageLengthNormalized =
                _normalizedForOneOffset * _nextPageCount;

            if (Mathf.Abs(deltaX) > nextPageLengthNormalized) {
                if (deltaX > 0) {
                    _curIndex++;
                } else if (deltaX < 0) {
                    _curIndex--;
                }
            }

            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;

            RefreshPointBtns(_curIndex);
        }

        private void Update() {
            if (_isDragEnd && 0 < _totalCount) {
                _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
                // Each frame the position moves recoverSpeed*deltaTime of the remaining distance
                // (about 0.067 at 60 fps). Within 0.00375 of the target it snaps exactly and
                // stops.
                float normalized_x = Mathf.Lerp(
                    _scrollRect.horizontalNormalizedPosition,
                    _normalizedForPage[_curIndex],
                    _recoverSpeed * Time.deltaTime);
                _scrollRect.horizontalNormalizedPosition = normalized_x;
                if (Mathf.Abs(normalized_x - _normalizedForPage[_curIndex]) <=
                    0.00375f) {
                    _isDragEnd = false;
                    _scrollRect.horizontalNormalizedPosition =
                        _normalizedForPage[_curIndex];
                }
            }
        }

        private void OnItemClick(int index) {
            // Clicking a different item scrolls to it; clicking the page already selected enters
            // that game through the UIRoomSlotMachine instance.
            if (_curIndex != index) {
                index = Mathf.Clamp(index, 0, _totalCount);
                _curIndex = index;
                _isDragEnd = true;
            } else {
                if (UIRoomSlotMachine.GetInstance() != null) {
                    UIRoomSlotMachine.GetInstance().EnterGame(index);
                }
            }
        }
    }
}
