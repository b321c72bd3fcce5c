/*
 * Shows one row of a move list from a slash-separated string, either as a heading line or as a
 * player head image with move text. The raw string and index stay in the public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UIBig2GameMoveItem : MonoBehaviour {

	[SerializeField] UnityEngine.UI.Text gameStart;
	[SerializeField] UnityEngine.UI.Text playMove;
	[SerializeField] Image head;
	[SerializeField] GameObject infoParent;

	[HideInInspector]
	public string mFixPlayInfo;

	[HideInInspector]
	public int mCurNum;

	public void SetMove(string powerandrange, int index){
		
		// Names the object after the index, so index 4 gives "4".
		this.transform.name = index.ToString();
		mCurNum = index;
		mFixPlayInfo = powerandrange;
		var fixpowerandrange = powerandrange.Split('/');

		if (fixpowerandrange[0] == "*") {
			infoParent.SetActive (false);

			this.gameStart.gameObject.SetActive (true);
			this.gameStart.text = fixpowerandrange [1];
		}
		else {
			infoParent.SetActive (true);

			this.gameStart.gameObject.SetActive (false);

			// "*1" shifts the fields right by one, so "*1/3/pass" loads head 3 and shows "pass".
			// Any other first token, as in "5/pair", is the head id itself. int.Parse throws on a
			// non-numeric id.
			if (fixpowerandrange[0] == "*1") {
				this.head.sprite = GameHelper.GetHeadImageID(int.Parse(fixpowerandrange [1]));

				this.playMove.text = fixpowerandrange [2];
			}
			else {
				this.head.sprite = GameHelper.GetHeadImageID(int.Parse(fixpowerandrange [0]));

				this.playMove.text = fixpowerandrange [1];
			}
		}
	}

	/// <summary>
	/// Runs the same steps as SetMove on the same fields.
	/// </summary>
	public void edj(string powerandrange, int index){
		this.transform.name = index.ToString();
		mCurNum = index;
		mFixPlayInfo = powerandrange;
		var fixpowerandrange = powerandrange.Split('/');

		if (fixpowerandrange[0] == "*") {
			infoParent.SetActive (false);

			this.gameStart.gameObject.SetActive (true);
			this.gameStart.text = fixpowerandrange [1];
		}
		else {
			infoParent.SetActive (true);

			this.gameStart.gameObject.SetActive (false);

			if (fixpowerandrange[0] == "*1") {

				this.head.sprite = GameHelper.GetHeadImageID(int.Parse(fixpowerandrange [1]));

				this.playMove.text = fixpowerandrange [2];
			}
			else {

				this.head.sprite = GameHelper.GetHeadImageID(int.Parse(fixpowerandrange [0]));

				this.playMove.text = fixpowerandrange [1];
			}
		}
	}
}
