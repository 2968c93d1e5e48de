// Stand-in for UnityEngine.UI.Text (Unity UI): a label's string and colour (Graphic), kept as
// plain state.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        [SerializeField]
        string m_Text = string.Empty;

        /// <summary>The label's string; null is stored as empty, as in Unity.</summary>
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
