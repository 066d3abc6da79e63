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

		/// <summary>
		/// Set by an element's setters; marks it for redrawing as a move does.
		/// </summary>
		internal bool _isChanged;

		internal virtual void FillBuffer (
			OptimizedList<Vector3> verts,
			OptimizedList<Vector2> uvs,
			OptimizedList<Color> colors
		){
			// The transform's change flag or a setter marks an element as dirty; clearing both here
			// means an element is redrawn only after it moves or changes again.
			ResetChanged ();
		}

		protected void ResetChanged () {
			CachedTransform.hasChanged = false;
			_isChanged = false;
		}

		internal bool IsChanged {
			get { return CachedTransform.hasChanged || _isChanged; }
		}
	}
}
