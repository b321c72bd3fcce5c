using UnityEngine;

// The bank's record list: a click on a row asks for that day's records of the lobby or of the number game.
internal sealed class UIBankRecordPage : MonoBehaviour
{
    internal void SetClickEvent(UIBankRecordPageWlClick.PageType type)
    {
        // Inactive rows are included, so rows shown later still query the right source.
        foreach (UIBankRecordPageWlClick row in GetComponentsInChildren<UIBankRecordPageWlClick>(true))
        {
            row.SetPageType(type);
        }
    }
}
