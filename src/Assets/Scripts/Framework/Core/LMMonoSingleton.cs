using UnityEngine;

// The project's singletons: the scene's instance if there is one, else a new one on its own object under
// "MonoSingletonRoot".
public class LMMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T mInstance;

    /// <summary>
    /// The instance is cached after the first call. A destroyed instance compares equal to null, so
    /// it is looked up again. Only a created instance sits under the persistent root.
    /// </summary>
    public static T GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = FindObjectOfType<T>();
            if (mInstance == null)
            {
                GameObject root = GameObject.Find("MonoSingletonRoot");
                if (root == null)
                {
                    root = new GameObject("MonoSingletonRoot");
                    DontDestroyOnLoad(root);
                }
                GameObject go = new GameObject(typeof(T).Name);
                go.transform.SetParent(root.transform);
                mInstance = go.AddComponent<T>();
            }
        }
        return mInstance;
    }

    /// <summary>
    /// Never searches or creates, so this is null until GetInstance has run.
    /// </summary>
    public static T GetInstanceWithoutCreate()
    {
        return mInstance;
    }
}
