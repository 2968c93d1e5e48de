// Stand-in for UnityEngine.Camera (Unity engine): the camera's view settings as plain state, and
// Camera.main. Nothing is rendered.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;

        /// <summary>Half the height of the view, in world units.</summary>
        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        /// <summary>The enabled camera on an active object tagged "MainCamera"; when there is none,
        /// the first enabled camera on an active object.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (GameObject go in GameObject.all)
                {
                    if (!go.activeInHierarchy) continue;
                    foreach (Camera c in go.GetComponents<Camera>())
                    {
                        if (!c.enabled) continue;
                        if (go.CompareTag("MainCamera")) return c;
                        if (first == null) first = c;
                    }
                }
                return first;
            }
        }
    }
}
