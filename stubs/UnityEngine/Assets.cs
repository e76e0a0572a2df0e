// Stand-in for the Unity engine's asset types the scripts hold: TextAsset (a data file's text), the
// art and sound they load by path (Material, AudioClip, Font with CharacterInfo and FontStyle), which
// are blank here since nothing is drawn or played, and ScriptableObject. Resources creates them.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string mText;

        internal TextAsset(string name, string text)
        {
            this.name = name;
            mText = text ?? "";
        }

        public string text
        {
            get { return mText; }
        }

        public override string ToString()
        {
            return mText;
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }
    }

    public class AudioClip : Object
    {
        internal AudioClip()
        {
        }
    }

    // A label's font: the scripts clear its glyph cache and ask for glyphs again; there are no glyphs here.
    public class Font : Object
    {
        internal Font()
        {
        }

        public CharacterInfo[] characterInfo { get; set; }

        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }
    }

    // One glyph of a font; the scripts only clear the font's array of them.
    public struct CharacterInfo
    {
    }

    public enum FontStyle
    {
        Normal
    }

    public class ScriptableObject : Object
    {
    }
}
