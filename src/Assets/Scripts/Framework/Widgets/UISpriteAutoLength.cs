using UnityEngine;
using UnityEngine.UI;

public class UISpriteAutoLength : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (this.transform.parent.GetComponent<Canvas>()==true)
        {
        }

        // Sets y to x times height/width, e.g. 1080 high by 1920 wide with x 1 gives 0.5625.
        this.transform.localScale = new Vector3(this.transform.localScale.x,
            (((float)Screen.height / Screen.width)) * this.transform.localScale.x,
            this.transform.localScale.z);
    }
}
