using System;

namespace Sytatro.Render
{
	/// <summary>
	/// One glyph of a GUIFont, in texture pixels (X, Y from the texture's top-left).
	/// </summary>
	[Serializable]
	public class FontChar
	{
		public int Id;
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public int XOffset;
		public int YOffset;
		public int XAdvance;
	}
}
