using UnityEngine;
using System.Collections.Generic;

namespace Sytatro.Render
{
	/// <summary>
	/// Merges every PackedRenderElementBase under this object into one mesh per material,
	/// rebuilding only the buffers whose elements moved or changed this frame.
	/// </summary>
	[ExecuteInEditMode]
	public class PackedRender : XBehaviour
	{
		List<PackedRenderElementBase> _elements = new List<PackedRenderElementBase> ();

		List<PackedRenderBuffer> _buffers = new List<PackedRenderBuffer>();

		void Awake () {
			PreapreWidgetList ();
		}

		/// <summary>
		/// withResort rebuilds the element list and releases the buffers, so elements added or
		/// removed since Awake are picked up and all are drawn again.
		/// </summary>
		void RedrawElements (bool withResort) {
			// prepare
			if (withResort) {
				PreapreWidgetList();
				OnDisable();
			}
			
			// A buffer is restarted at most once per redraw; restarting it twice would wipe
			// elements already written to it.
			List<PackedRenderBuffer> chagedBuffers = new List<PackedRenderBuffer>();
			foreach (var item in _elements) {
				if (item.IsChanged) {
					if (item.Material != null) {
						PackedRenderBuffer buffer = GetBuffer (item.Material);
						if (chagedBuffers.IndexOf(buffer) < 0) {
							chagedBuffers.Add(buffer);
							buffer.StartUpdate();
						}
					}
					// When an element switches material, its old buffer is also rebuilt so the
					// sprite disappears from it.
					if (item.LastMaterial != null && item.Material != item.LastMaterial) {
						PackedRenderBuffer buffer = GetBuffer (item.LastMaterial);
						if (chagedBuffers.IndexOf(buffer) < 0) {
							chagedBuffers.Add(buffer);
							buffer.StartUpdate();
						}
					}
				}
			}

			// Sorting only when something changed keeps buffer contents in back-to-front order.
			if (chagedBuffers.Count > 0) {
				_elements.Sort(SortWidgetsFunc);
			}

			// Every element of a changed buffer is written again, not just the changed ones,
			// because StartUpdate empties the whole buffer.
			foreach (var element in _elements) {
				foreach (var buffer in chagedBuffers) {
					if (element.Material == buffer.Material) {
						buffer.UpdateElement(element);
						break;
					}
				}
			}

			foreach (var buffer in chagedBuffers) {
				buffer.FinishUpdate();
			}
		}

		void PreapreWidgetList () {
			_elements = new List<PackedRenderElementBase>(GetComponentsInChildren<PackedRenderElementBase>(true));
			_elements.Sort(SortWidgetsFunc);
		}

		void LateUpdate () {
			// The list is built again once an element was destroyed or one was added under this
			// object.
			RedrawElements (_elements.Exists(x => x == null) || _elements.Count != GetComponentsInChildren<PackedRenderElementBase>(true).Length);
		}

		PackedRenderBuffer GetBuffer (Material material) {
			PackedRenderBuffer buffer = _buffers.Find(x => x.Material == material);
			if (buffer == null) {
				GameObject go = new GameObject("Render_" + material.name);
				buffer = go.AddComponent<PackedRenderBuffer>();
				buffer.SetupRenderer();
				buffer.Material = material;
				_buffers.Add(buffer);
			}
			return buffer;
		}

		/// <summary>
		/// Larger z sorts first, so farther elements are drawn before nearer ones; equal z keeps no
		/// fixed order.
		/// </summary>
		int SortWidgetsFunc (PackedRenderElementBase w1, PackedRenderElementBase w2) {
			if (w1.CachedTransform.position.z > w2.CachedTransform.position.z)
				return -1;
			if (w1.CachedTransform.position.z < w2.CachedTransform.position.z)
				return 1;
			return 0;
		}

		/// <summary>
		/// Buffers live on their own GameObjects, so they are destroyed here rather than with this
		/// component. Every element is marked changed, so the next redraw builds them again.
		/// </summary>
		void OnDisable () {
			foreach (var buffer in _buffers) {
				if (buffer != null)
					Utils.DestroyObject(buffer.gameObject);
			}
			_buffers.Clear();
			foreach (var item in _elements) {
				item._isChanged = true;
			}
		}
	}
}
