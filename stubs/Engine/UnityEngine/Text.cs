// Stand-in for Unity's TextMesh and text enums: keeps text and layout settings, draws nothing.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float characterSize = 1f;
		public int fontSize;
		public FontStyle fontStyle;
		public Color color = Color.white;
		public Font font;
	}

	// A font asset: the material its glyphs draw with.
	public class Font : Object
	{
		public Material material = new Material(Shader.Find("Font"));
	}
}
