using UnityEngine;

namespace Sytatro.Render
{
	/// <summary>
	/// An element that writes its quads into a PackedRenderBuffer and reports when it needs
	/// redrawing.
	/// </summary>
	public abstract class PackedRenderElementBase : XBehaviour
	{
		internal abstract Material LastMaterial { get; }
		internal abstract Material Material { get; }

		internal virtual void FillBuffer (
			OptimizedList<Vector3> verts,
			OptimizedList<Vector2> uvs,
			OptimizedList<Color> colors
		){
			// The transform's change flag marks an element as dirty; clearing it here means an
			// element is redrawn only after it moves again.
			ResetChanged ();
		}

		protected void ResetChanged () {
			CachedTransform.hasChanged = false;
		}

		internal bool IsChanged {
			get { return CachedTransform.hasChanged; }
		}
	}
}
