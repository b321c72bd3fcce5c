// Interim: the game roots whose own files (UIGame6Root.cs, Game7's and Game21's UIGame7Root.cs / UIGame21Root.cs)
// do not build yet. Each declaration here goes when its file is brought into the build.
public class UIGame6Root : UnityEngine.MonoBehaviour
{
    public static UIGame6Root GetInstance() { return null; }
    public int GetLogicSeq() { return 0; }
}

namespace Game21
{
    class UIGame21Root : UnityEngine.MonoBehaviour
    {
        internal static UIGame21Root Instance { get; private set; }
        internal int LogicSeq { get; private set; }
    }
}
