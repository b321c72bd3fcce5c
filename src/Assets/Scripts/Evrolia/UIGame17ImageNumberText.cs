using UnityEngine;
using UnityEngine.UI;

namespace Evrolia {
    /// <summary>
    /// A number drawn in Game17's digit pictures: a Text whose font is the digit pictures.
    /// </summary>
    internal sealed class UIGame17ImageNumberText : MonoBehaviour {
        [SerializeField] private Text m_Text;

        /// <summary>
        /// Callers parse this text back with TryParse, so text that is not a number counts from 0.
        /// </summary>
        internal string text {
            get { return m_Text.text; }
            set { m_Text.text = value; }
        }
    }
}
