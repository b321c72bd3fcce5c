using UnityEngine;

// The table's position (the device held across or upright); the Game6 popups turn with it.
public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
{
    public enum enPositionType
    {
        HorizontalScreen,
        VerticalScreen,
    }

    public delegate void HandleUIWhirlDelegate();

    public event HandleUIWhirlDelegate onWhirlEvent;

    public float DotweenTime = 0.3f;

    public enPositionType CurPositionType { get; private set; }

    public void UIPositionChange(enPositionType type)
    {
        // Only a real change fires onWhirlEvent; the start value is HorizontalScreen, the enum's
        // default.
        if (type == CurPositionType)
        {
            return;
        }
        CurPositionType = type;
        if (onWhirlEvent != null)
        {
            onWhirlEvent();
        }
    }
}
