/*
 * Runs another coroutine step by step inside a try/catch and reports its end through a single
 * callback. Each yielded value is passed on to Unity unchanged until the first of three endings:
 * the inner routine finishes (empty result), it yields a CoroutineResult (passed on as-is), or it
 * throws (strErrMsg set).
 */
using System;
using System.Collections;
using UnityEngine;

using DG.Tweening;

#region CoroutineWrapper
public class CoroutineWrapper<T>
{
	public delegate void CoroutineFinProc(CoroutineResult p);

	public class CoroutineResult
	{
		public T result;
		public string strErrMsg;
	};

	public static IEnumerator wrapperCoroutine(IEnumerator co, CoroutineFinProc finishDelegate)
	{
		object objResult = null;
		while (true)
		{
			try
			{
				if (!co.MoveNext())
				{
					if (finishDelegate != null)
					{
						CoroutineResult coresult = new CoroutineResult();
						finishDelegate(coresult);
					}

					yield break;
				}

				objResult = co.Current;
				if (objResult != null)
				{
					if (objResult.GetType() == typeof(CoroutineResult))
					{
						CoroutineResult coresult = (CoroutineResult)objResult;

						if (finishDelegate != null)
							finishDelegate(coresult);

						yield break;
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError("Coroutine Exceprion:" +e);
				if (finishDelegate != null)
				{
					CoroutineResult coresult = new CoroutineResult();
					coresult.strErrMsg = e.Message;
					finishDelegate(coresult);
				}
				yield break;
			}

			// This yield sits outside the try because C# forbids yield return inside a try block
			// that has a catch clause.
			yield return objResult;
		}
	}
}
#endregion
