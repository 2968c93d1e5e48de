// Stand-in for UnityEngine.UI.Graphic (Unity UI): the base of the drawn UI parts (Image, Text),
// holding their colour, material and RectTransform. Nothing is drawn.
using UnityEngine;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        [SerializeField]
        Color m_Color = Color.white;

        [SerializeField]
        Material m_Material;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual Material material
        {
            get { return m_Material; }
            set { m_Material = value; }
        }

        /// <summary>The object's transform as a RectTransform; a plain Transform is swapped for
        /// one first (UI objects always have one in Unity).</summary>
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rt = transform as RectTransform;
                if (rt == null) rt = gameObject.AddComponent<RectTransform>();
                return rt;
            }
        }
    }
}
