/*
 * Drives a ScrollRect's content automatically, separately for each axis. When the component is
 * enabled, each axis whose parameters have use set jumps to its start position. It then advances
 * by a fixed step, waiting between steps, until it lands exactly on the finish position. Both axes
 * run as coroutines started by name, so disabling the component or starting a drag ends both runs.
 * Once stopped, they start again only on the next enable.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
 
[AddComponentMenu("UI/AutoMoving Scroll Rect")]
[SelectionBase]
[RequireComponent(typeof(RectTransform))]
public class AutoMovingScroll : ScrollRect {

	/// <summary>
	/// Settings for the vertical run read by MoveVertical; with use false that coroutine ends at
	/// once without touching the position.
	/// </summary>
	[SerializeField]
	private AutoMovingScrollRectParameters verticalParameters;
	[SerializeField]
	private AutoMovingScrollRectParameters horizontalParameters;

	[System.Serializable]
	public class AutoMovingScrollRectParameters {
		[Tooltip("Использовать скорость")]
		public bool use = false; 
		[Tooltip("Начальное положение")]
		public float startPosition = 0.0f;
		[Tooltip("Шаг перемещения")]
		public float step = 0.05f;
		[Tooltip("Время перемещения")]
		public float time = 0.1f;
		[Tooltip("Конечное положение")]
		public float finishPosition = 1.0f;
	}

	// Запуск и остановка корутины
	protected override void OnEnable() {
		base.OnEnable();
		
		// Both runs start together and advance independently, each with its own step and wait
		// time.
		StartCoroutine("MoveVertical");
		StartCoroutine("MoveHorizontal");
	}

	protected override void OnDisable() {
		base.OnDisable();
		
		StopAllCoroutines();
	}

	public override void OnBeginDrag(PointerEventData eventData) {
		base.OnBeginDrag(eventData);

		// Dragging ends the automatic motion for good, until the component is disabled and enabled
		// again.
		StopAllCoroutines();
	}

	IEnumerator MoveVertical() {
		if (verticalParameters.use) {
			// Установка начального положения
			verticalNormalizedPosition = verticalParameters.startPosition;
			
			// The sum is clamped to 0..1 before the comparison, so a finish of 1 with a positive
			// step is reached exactly: start 0.98, step 0.05 gives 1.03, clamped to 1, and the
			// loop ends without a final wait.
			while (true) {
				// Установка нормального положения прокрутки
				verticalNormalizedPosition = Mathf.Clamp (verticalNormalizedPosition + verticalParameters.step, 0f, 1f);
				
				if (verticalNormalizedPosition == verticalParameters.finishPosition)
					break;
				
				// Ожидание
				yield return new WaitForSeconds(verticalParameters.time);
			}
		}
	}

	IEnumerator MoveHorizontal() {
		if (horizontalParameters.use) {
			// Установка начального положения
			horizontalNormalizedPosition = horizontalParameters.startPosition;
			
			while (true) {
				// Установка нормального положения прокрутки
				horizontalNormalizedPosition = Mathf.Clamp (horizontalNormalizedPosition + horizontalParameters.step, 0f, 1f);
				
				if (horizontalNormalizedPosition == horizontalParameters.finishPosition)
					break;
				
				// Ожидание
				yield return new WaitForSeconds(horizontalParameters.time);
			}
		}
	}
}
