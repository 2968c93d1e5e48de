// Stand-in for UnityEngine.CanvasGroup (Unity engine, used with the UI): the group's alpha, kept
// as plain state (the loading screens fade it with DOTween).
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField]
        float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = value; }
        }
    }
}
