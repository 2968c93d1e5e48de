// Stand-in for UnityEngine.UI.Image (Unity UI): a sprite shown on the UI, with its fill amount
// (health bars, progress bars) and aspect flag kept as plain state.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        [SerializeField]
        Sprite m_Sprite;

        [SerializeField]
        float m_FillAmount = 1f;

        [SerializeField]
        bool m_PreserveAspect;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>How much of the image shows, clamped to 0..1 as in Unity.</summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }
    }
}
