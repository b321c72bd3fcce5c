/*
 * Checks the screen's shape every frame and calls the listeners only when it changes.
 */
using System;
using UnityEngine;

// Tells its listeners when the screen turns between landscape and portrait.
public class UIWhirlScp : MonoBehaviour
{
    public enum EnWhirlType
    {
        Horizontal,
        Vertical,
    }

    private event Action<EnWhirlType> onWhirl;
    private EnWhirlType mCur = EnWhirlType.Horizontal;

    public void AddWhirlListener(Action<EnWhirlType> listener)
    {
        onWhirl += listener;
    }

    public void RemoveWhirlListener(Action<EnWhirlType> listener)
    {
        onWhirl -= listener;
    }

    private void Update()
    {
        // A square screen counts as Horizontal. Because mCur starts as Horizontal, a portrait
        // start fires the listeners once, on the first frame.
        EnWhirlType type = Screen.width >= Screen.height ? EnWhirlType.Horizontal : EnWhirlType.Vertical;
        if (type != mCur)
        {
            mCur = type;
            if (onWhirl != null)
            {
                onWhirl(type);
            }
        }
    }
}
