// Stand-in for UnityEngine.Renderer and SpriteRenderer (Unity engine): plain drawing state, nothing
// is drawn. Reading material gives the renderer its own copy of its material, as in Unity.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        [SerializeField] string m_SortingLayerName = "Default";
        [SerializeField] int m_SortingOrder;
        bool materialIsInstance;

        /// <summary>This renderer's own material: the first read copies the assigned one (or makes a
        /// default one), so changes to it touch no other renderer.</summary>
        public Material material
        {
            get
            {
                if (!materialIsInstance)
                {
                    string baseName = m_Material != null ? m_Material.name : "Sprites-Default";
                    m_Material = m_Material != null ? Object.Instantiate(m_Material) : new Material();
                    m_Material.name = baseName + " (Instance)";
                    materialIsInstance = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                materialIsInstance = true;
            }
        }

        public string sortingLayerName
        {
            get { return m_SortingLayerName; }
            set { m_SortingLayerName = value; }
        }

        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_FlipX;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public bool flipX
        {
            get { return m_FlipX; }
            set { m_FlipX = value; }
        }
    }
}
