// Stand-in for the UI graphics of UnityEngine.UI (Graphic, MaskableGraphic, Image, RawImage,
// Text): they keep colour, sprite, texture, font and the like; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private Material m_Material;
        [SerializeField] private bool m_RaycastTarget = true;
        private static Material defaultMaterial;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }

        // Without a material of its own a graphic shares the default UI material, as in the engine.
        public virtual Material material
        {
            get
            {
                if (m_Material != null) return m_Material;
                if (defaultMaterial == null) defaultMaterial = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                return defaultMaterial;
            }
            set { m_Material = value; }
        }

        public virtual Material materialForRendering => material;
        /// <summary>
        /// The engine returns a white texture here, not null.
        /// </summary>
        public virtual Texture mainTexture => null;
        public RectTransform rectTransform => (RectTransform)transform;

        /// <summary>
        /// Does nothing here; the engine queues the graphic's mesh for rebuild.
        /// </summary>
        public virtual void SetVerticesDirty() { }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        /// <summary>
        /// With no sprite the engine falls back to the material's texture or a white one, not null.
        /// </summary>
        public override Texture mainTexture => m_Sprite != null ? m_Sprite.texture : null;
    }

    public class RawImage : MaskableGraphic
    {
        [SerializeField] private Texture m_Texture;
        [SerializeField] private Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        public Texture texture { get { return m_Texture; } set { m_Texture = value; } }
        public override Texture mainTexture => m_Texture;
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize = 14;
        [SerializeField] private TextAnchor m_Alignment;

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
    }
}
