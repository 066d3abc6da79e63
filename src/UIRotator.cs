/*
 * Two components that drive a color animation from a ScrollRect's horizontal normalized position:
 * one through ColorAnimatedGroupBase and one through ColorAnimatedImageBase. Each creates its
 * listener once and keeps that same delegate, so RemoveListener in OnDisable removes exactly what
 * OnEnable added. The color is also set once on enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIColorAnimatedGroupScrollRect : ColorAnimatedGroupBase {
    [SerializeField]
    ScrollRect rect;
    /// <summary>
    /// Cached so the identical delegate instance is added and later removed.
    /// </summary>
    UnityAction<Vector2> listener;
    void OnEnable() {
        if (listener == null) listener = x => UpdateColor();
        rect.onValueChanged.AddListener(listener);
        UpdateColor();
    }
    void OnDisable() {
        rect.onValueChanged.RemoveListener(listener);
        
    }

    void UpdateColor() {
        Set(rect.horizontalNormalizedPosition);
    }

}
public class UIColorAnimatedScrollRect : ColorAnimatedImageBase {
    [SerializeField]
    ScrollRect rect;
    /// <summary>
    /// Cached for the same add and remove pairing as in the group variant.
    /// </summary>
    UnityAction<Vector2> listener;
    void OnEnable() {
        if (listener == null) listener = x => UpdateColor();
        rect.onValueChanged.AddListener(listener);
        UpdateColor();
    }
    void OnDisable() {
        rect.onValueChanged.RemoveListener(listener);

    }

    void UpdateColor() {
        Set(rect.horizontalNormalizedPosition);
    }
}
