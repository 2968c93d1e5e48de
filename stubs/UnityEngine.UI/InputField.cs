// Stand-in for UnityEngine.UI.InputField (Unity UI): a text entry field whose string is plain
// state (the host or a test types into it by setting text).
using UnityEngine;

namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        [SerializeField]
        string m_Text = string.Empty;

        /// <summary>The field's string; null is stored as empty, as in Unity.</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
