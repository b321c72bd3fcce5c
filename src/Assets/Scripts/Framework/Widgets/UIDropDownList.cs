using UnityEngine;
using UnityEngine.UI;

public class UIDropDownList : MonoBehaviour
{
    /// <summary>
    /// Private but serialized, so these references are assigned in the Unity Inspector.
    /// </summary>
    [SerializeField]
    private UnityEngine.UI.Button mCloseMask;
    [SerializeField]
    private GameObject mButtonTemplate;
    [SerializeField]
    private Transform mButtonContent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
