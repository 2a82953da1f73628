// Stand-in for TextMesh Pro (namespace TMPro): TMP_Text/TextMeshProUGUI keep their text, colour
// gradient preset and font material (made on first use, as TMP makes an instance material); nothing is
// drawn. TMP_InputValidator is the base that src/TMPro/TMPro_Validators.cs overrides.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_ColorGradient : ScriptableObject
    {
        public Color bottomLeft = Color.white;
        public Color bottomRight = Color.white;
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        string m_text = string.Empty;
        Material m_fontMaterial;

        public virtual string text { get { return m_text; } set { m_text = value; } }
        public TMP_ColorGradient colorGradientPreset { get; set; }

        public virtual Material fontMaterial
        {
            get { return m_fontMaterial ?? (m_fontMaterial = new Material()); }
            set { m_fontMaterial = value; }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
