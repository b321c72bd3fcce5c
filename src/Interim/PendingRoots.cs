// Interim: the game roots whose own files (UIGame6Root.cs, Game7's UIGame7Root.cs)
// do not build yet. Each declaration here goes when its file is brought into the build.
public class UIGame6Root : UnityEngine.MonoBehaviour
{
    public static UIGame6Root GetInstance() { return null; }
    public int GetLogicSeq() { return 0; }
}

namespace Game7
{
    public class UIGame7Root : UnityEngine.MonoBehaviour
    {
        public static UIGame7Root Instance { get; private set; }
        public int LogicSeq { get; private set; }
    }
}
