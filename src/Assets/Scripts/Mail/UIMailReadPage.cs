/*
 * An empty MonoBehaviour whose Update and Start do nothing.
 */
using UnityEngine;

public class UIMailReadPage : MonoBehaviour
{
    void Update()
    {
    }

    void Start()
    {
    }

}
