// Stand-in for UnityEngine.UI.Button (Unity UI): a control whose onClick event runs the listeners
// the code added when it is invoked.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>A button made here carries its Image, as one made in the editor does.</summary>
    [RequireComponent(typeof(Image))]
    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField]
        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }
}
