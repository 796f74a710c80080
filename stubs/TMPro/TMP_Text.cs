// Stand-in for TextMesh Pro (TMPro): text components that keep their text, colour, size and font,
// and a text info read from the text (visible characters without rich-text tags, <link> spans).
// Nothing is laid out or drawn.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }

    public struct TMP_LinkInfo
    {
        internal string linkId;

        public string GetLinkID() { return linkId ?? ""; }
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public class TMP_Text : MaskableGraphic
    {
        private static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z-]+)(=(""[^""]*""|'[^']*'|[^>]*))?[^>]*>");

        [SerializeField] private string m_text = "";
        [SerializeField] private float m_fontSize = 36f;
        [SerializeField] private TMP_FontAsset m_fontAsset;
        [System.NonSerialized] private TMP_TextInfo info;

        public virtual string text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? "";
                info = null;
            }
        }

        public float alpha
        {
            get { return color.a; }
            set
            {
                Color c = color;
                c.a = value;
                color = c;
            }
        }

        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
        public TMP_FontAsset font { get { return m_fontAsset; } set { m_fontAsset = value; } }

        public TMP_TextInfo textInfo
        {
            get
            {
                if (info == null) ForceMeshUpdate();
                return info;
            }
        }

        public void SetText(string sourceText) { text = sourceText; }

        // Reads the text: the characters left once the rich-text tags are taken out, and the
        // <link="id">...</link> spans among them.
        public void ForceMeshUpdate()
        {
            TMP_TextInfo result = new TMP_TextInfo();
            List<TMP_LinkInfo> links = new List<TMP_LinkInfo>();
            StringBuilder visible = new StringBuilder();
            string source = m_text ?? "";
            int pos = 0;
            int linkStart = -1;
            string linkId = null;
            foreach (Match m in Tag.Matches(source))
            {
                visible.Append(source, pos, m.Index - pos);
                pos = m.Index + m.Length;
                if (!m.Groups[2].Value.Equals("link", System.StringComparison.OrdinalIgnoreCase)) continue;
                if (m.Groups[1].Value.Length == 0)
                {
                    linkStart = visible.Length;
                    linkId = m.Groups[4].Value.Trim('"', '\'');
                }
                else if (linkStart >= 0)
                {
                    links.Add(new TMP_LinkInfo { linkId = linkId });
                    linkStart = -1;
                }
            }
            visible.Append(source, pos, source.Length - pos);
            result.characterCount = visible.Length;
            result.linkInfo = links.ToArray();
            info = result;
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public static class TMP_TextUtilities
    {
        // Nothing is laid out, so no position falls on a link.
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) { return -1; }
    }
}
