// Stand-in for UnityEngine.UI.Selectable (Unity UI): the base of the UI controls (Button,
// InputField), with the interactable flag and the graphic the control tints.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        bool m_Interactable = true;

        [SerializeField]
        Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        /// <summary>The control's target graphic as an Image; when none is set, the Image on the
        /// same object (Unity's editor wires that one when the control is made).</summary>
        public Image image
        {
            get
            {
                Image set = m_TargetGraphic as Image;
                if (set != null) return set;
                return GetComponent<Image>();
            }
            set { m_TargetGraphic = value; }
        }
    }
}
