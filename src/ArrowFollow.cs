/*
 * Each frame redraws a line from this object toward followObj as a shaft plus a head segment at
 * most endRadius long, built from the offset between their positions.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class ArrowFollow : MonoBehaviour
{
	[SerializeField]
	private bool setZeroPosition;

	[SerializeField]
	private GameObject followObj;

	private LineRenderer line;

	[SerializeField]
	private float zPosition = -1f;

	[SerializeField]
	private float endRadius = 1f;

	private void OnEnable()
	{
		line = GetComponent<LineRenderer>();
	}

	private void Update()
	{
		ArrowHandler(Vector3.zero, followObj.transform.position - transform.position);
	}

	private void ArrowHandler (Vector3 from, Vector3 to)
	{
		from.z = to.z = 0;
		// z is zeroed first so the head length uses only x and y; e.g. offset (3,4) with endRadius
		// 1 puts point 1 at (2.4,3.2), and at distance 0.5 the head spans the whole offset.
		Vector3 endPivot = to.normalized * (to.magnitude > endRadius ? endRadius : to.magnitude);
		
		from.z = to.z = zPosition;

		if (setZeroPosition) line.SetPosition(0, from);
		line.SetPosition(1, to - endPivot);
		line.SetPosition(2, to);
	}
	
	private void FinishTargetingHandler (float percent, Vector3 direction)
	{
		line.enabled = false;
		ArrowHandler(Vector3.zero, Vector3.zero);
	}
}
