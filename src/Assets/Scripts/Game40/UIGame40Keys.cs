using UnityEngine;
using UnityEngine.UI;

// The lottery's keypad. Its keys call the table (UIGame40RootV); the + and - keys serve the quick bet only.
public class UIGame40Keys : MonoBehaviour
{
    [SerializeField]
    private Button mAddButton;

    [SerializeField]
    private Button mSubButton;

    public void SetIsCanClickAddAndSub(bool value)
    {
        mAddButton.interactable = value;
        mSubButton.interactable = value;
    }

    // The quick bet's + key: one unit more on the chosen row's amount.
    public void KeysOnAddEvents()
    {
        UIGame40Root root = UIGame40Root.GetInstance();
        // GetComponentsInChildren skips inactive objects. Every active number row with the chosen
        // id gets the unit.
        foreach (Game4DItem item in root.GetComponentsInChildren<Game4DItem>())
        {
            if (item.curItemId == root.betItemId)
            {
                item.AddBet();
            }
        }
        root.CheckData();
    }
}
