// Stand-ins for UnityEngine's asset classes: Sprite, Material, Font, AudioClip and TextAsset. They are
// blank placeholders (a Material keeps the properties set on it, a TextAsset its text); nothing is
// drawn or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public void SetFloat(string name, float value) { properties[name] = value; }
        public void SetColor(string name, Color value) { properties[name] = value; }
    }

    public class Font : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public TextAsset() : this("") { }
        public TextAsset(string text) { this.text = text; }

        public string text { get; }

        public override string ToString() { return text; }
    }
}
