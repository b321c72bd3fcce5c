// The lobby's bank page, which the Game6 table's cashier opens; it goes when the lobby brings
// Assets/GameResources/Scripts/UILobby/UIBankGartaroPage.cs into the build.
public class UIBankGartaroPage : UnityEngine.MonoBehaviour
{
    public virtual void OpenBankPage(bool isEsWithdraw, bool isLobby_t = true, string tbcode_t = "") { }
}
