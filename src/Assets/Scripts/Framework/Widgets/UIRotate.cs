using UnityEngine;

public class UIRotate : MonoBehaviour
{
    /// <summary>
    /// Update turns one degree about Z per frame, so speed follows frame rate.
    /// </summary>
    public Space rotateSpace;//旋转空间

    // Update is called once per frame
    void Update()
    {
        //绕Z轴旋转
        base.transform.Rotate(new Vector3(0, 0, 1), rotateSpace);
    }
}
