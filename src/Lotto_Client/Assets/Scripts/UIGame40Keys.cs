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

    // The quick bet's + key. Its rows are not part of this client: it changes nothing.
    public void KeysOnAddEvents()
    {
    }
}
