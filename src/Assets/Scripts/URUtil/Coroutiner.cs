/*
 * Static entry point for running coroutines without a MonoBehaviour of your own. The first
 * StartCor lazily builds a persistent host with a CoroutinerInstance, parented under
 * MonoSingletonRoot when that object exists, and KillCor and KillAllCor act on that shared host.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

namespace URUtil
{
	public class Coroutiner 
	{
        static GameObject go = null;
        static CoroutinerInstance instance;
		public static Coroutine StartCor(IEnumerator a)
		{
            if (go == null)
            {
                go = new GameObject("Coroutiner");
				GameObject root = GameObject.Find("MonoSingletonRoot");
				if (root != null) {
					go.transform.parent = root.transform;
				}
                GameObject.DontDestroyOnLoad(go);
                instance = go.AddComponent(typeof(CoroutinerInstance)) as CoroutinerInstance;
            }
            return instance.StartCor(a);
        }

        public static void KillCor(IEnumerator a)
        {
            instance.KillCor(a);
        }

        /// <summary>
        /// Destroying the host stops all of its coroutines. go is cleared at once, so the next
        /// StartCor builds a fresh host, even within the same frame.
        /// </summary>
        public static void KillAllCor()
        {
            if (go != null)
            {
                GameObject.Destroy(go);
                go = null;
            }
        }
	}
}
