using System;
using UnityEngine;

namespace Sytatro.Render
{
	/// <summary>
	/// One sprite of an Atlas: its name and UV rect in the atlas texture.
	/// </summary>
	[Serializable]
	public class AtlasSpriteInfo
	{
		public string Name;
		public Rect UVs;
	}
}
