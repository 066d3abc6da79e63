using System.Collections.Generic;
using UnityEngine;

namespace Sytatro.Render
{
	/// <summary>
	/// A texture atlas asset: its material and the UV rect of each named sprite in it.
	/// </summary>
	public class Atlas : ScriptableObject
	{
		[SerializeField]
		Material _material;

		[SerializeField]
		List<AtlasSpriteInfo> _sprites = new List<AtlasSpriteInfo>();

		public Material AtlasMaterial {
			get { return _material; }
		}

		/// <summary>
		/// Null when no sprite has that name.
		/// </summary>
		public AtlasSpriteInfo GetSpriteTextureInfo (string name) {
			return _sprites.Find(x => x.Name == name);
		}
	}
}
