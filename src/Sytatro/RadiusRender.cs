/*
 * Draws a circle around the player each frame with a LineRenderer, its radius taken from the
 * elastic settings by the chosen type, and hides the line while elastic play is off.
 */
using UnityEngine;

namespace Sytatro
{
	[RequireComponent(typeof(LineRenderer))]
	public class RadiusRender : MonoBehaviour
	{
		LineRenderer _renderer;

		[SerializeField]
		RadiusType _radiusType;

		void Awake () {
			_renderer = GetComponent<LineRenderer>();
		}

		void Update () {

			float radius = 0;

			switch (_radiusType) {
			case RadiusType.ElasticStartRadius:
				radius = SettingInfo.i.elasticStartRadius;
				if (!SettingInfo.i.useElastic) {
					_renderer.enabled = false;
					return;
				}
				break;
			case RadiusType.ElasticEndRadius:
				radius = SettingInfo.i.elasticStartRadius + SettingInfo.i.maxTargetArrowLength;
				if (!SettingInfo.i.useElastic) {
					_renderer.enabled = false;
					return;
				}
				break;
			}
			_renderer.enabled = true;
			int vertexes = 30;
			_renderer.SetVertexCount(vertexes + 1);
			// 31 points make 30 segments: i = 30 gives an angle of 2π, the same point as i = 0,
			// which closes the loop in the x-y plane at the player's z.
			for (int i = 0; i <= vertexes; i++) {
				float angle = (float) i / vertexes  * 2 * Mathf.PI;
				float dx = Mathf.Cos(angle) * radius;
				float dy = Mathf.Sin(angle) * radius;
				
				Vector3 pos = Player.Instance.transform.position;
				pos.x += dx;
				pos.y += dy;

				_renderer.SetPosition(i, pos);
			}
		}

		enum RadiusType {
			ElasticStartRadius,
			ElasticEndRadius
		}
	}
}
