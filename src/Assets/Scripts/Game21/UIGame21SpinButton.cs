/*
 * Turns pointer input into spin commands. Pointer down starts a timer. Update promotes a press
 * held for LongPressTime to LongStatus and raises onLongClick once. Pointer up raises onShortClick
 * only when the press was released before that point. The label combines both states: AUTO during
 * a long press, otherwise SPIN in Defalut and STOP in any other CurStatus.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game21
{
    // The spin button: a tap spins once, holding it down for LongPressTime turns on auto-spin until it is let go.
    class UIGame21SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        internal enum EnSpinStatus
        {
            Defalut,
            CanNotClick,
            StopScroll,
            StopSettlement,
        }

        internal enum EnSpinBtnStatus
        {
            Normal,
            Pressed,
            LongStatus,
        }

        private const float LongPressTime = 1f;

        [SerializeField]
        private Text mStatusText;

        private float mPressTime;

        internal event Action onShortClick;
        internal event Action<EnSpinBtnStatus> onLongClick;

        internal EnSpinStatus CurStatus { get; private set; }
        internal EnSpinBtnStatus CurSpinBtnStatus { get; private set; }

        internal void Init()
        {
            SetStatus(EnSpinStatus.Defalut);
        }

        internal void SetStatus(EnSpinStatus status)
        {
            CurStatus = status;
            // The long-press state overrides the spin status, so AUTO shows even while CurStatus
            // is CanNotClick.
            mStatusText.text = CurSpinBtnStatus == EnSpinBtnStatus.LongStatus ? "AUTO" : status == EnSpinStatus.Defalut ? "SPIN" : "STOP";
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            CurSpinBtnStatus = EnSpinBtnStatus.Pressed;
            mPressTime = Time.time;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            EnSpinBtnStatus was = CurSpinBtnStatus;
            CurSpinBtnStatus = EnSpinBtnStatus.Normal;
            // A release after a long press only resets the button. The tap event is raised
            // whatever CurStatus is.
            if (was == EnSpinBtnStatus.Pressed && onShortClick != null)
            {
                onShortClick();
            }
            SetStatus(CurStatus);
        }

        private void Update()
        {
            // Checked every frame. Once the state becomes LongStatus the condition fails, so
            // onLongClick fires only once per press.
            if (CurSpinBtnStatus == EnSpinBtnStatus.Pressed && Time.time - mPressTime >= LongPressTime)
            {
                CurSpinBtnStatus = EnSpinBtnStatus.LongStatus;
                SetStatus(CurStatus);
                if (onLongClick != null)
                {
                    onLongClick(CurSpinBtnStatus);
                }
            }
        }
    }
}
