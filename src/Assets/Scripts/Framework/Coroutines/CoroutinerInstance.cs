/*
 * MonoBehaviour host whose StartCor runs a routine as a nested coroutine inside CorHandler, so the
 * returned Coroutine finishes when the routine does.
 */
using UnityEngine;
using System.Collections;

public class CoroutinerInstance : MonoBehaviour
{
	private void OnDisable()
	{
		
	}

	public void KillCor(IEnumerator ie)
	{
		StopCoroutine(ie);
	}


	void OnDestroy()
	{

	}

	public Coroutine StartCor(IEnumerator ie)
	{
		return StartCoroutine(CorHandler(ie));
	}

#region unity bug로 인하여 이렇게 수정하였습니다.
	public IEnumerator CorHandler(IEnumerator ie)
	{
		yield return StartCoroutine(ie);
	}

#endregion

}
