// Interim: the game roots whose own files (UIGame6Root.cs, Game7's UIGame7Root.cs)
// do not build yet. Each declaration here goes when its file is brought into the build.
namespace Game7
{
    public class UIGame7Root : UnityEngine.MonoBehaviour
    {
        public static UIGame7Root Instance { get; private set; }
        public int LogicSeq { get; private set; }
    }
}
// The lobby's bank page, which the Game6 table's cashier opens; it goes when the lobby brings
// Assets/GameResources/Scripts/UILobby/UIBankGartaroPage.cs into the build.
public class UIBankGartaroPage : UnityEngine.MonoBehaviour
{
    public virtual void OpenBankPage(bool isEsWithdraw, bool isLobby_t = true, string tbcode_t = "") { }
}
