/*
 * Page indicator for a FixedScrollRect. Awake builds one Image per horizontal step under this
 * object, each with the passive sprite, and replaces any serialized images. On each int value
 * change, the previous step's image goes back to passive and the new horizontal step's image gets
 * the active sprite. Enabling applies the current step at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICounter : MonoBehaviour {
    [SerializeField]
    Sprite activeSprite;
    [SerializeField]
    Sprite passiveSprite;
    [SerializeField]
    Image[] images;
    [SerializeField]
    FixedScrollRect rect;

    /// <summary>
    /// Starts at 0, so the first update resets image 0 before it marks the current step.
    /// </summary>
    int prevStep;

    void Awake() {
        images = new Image[rect.HorizontalSteps];
        for (int i = 0; i < rect.HorizontalSteps; i++) {
            GameObject go = new GameObject();
            Image im = go.AddComponent<Image>();

            go.transform.SetParent(gameObject.transform, false);
            im.sprite = passiveSprite;
            im.preserveAspect = true;
            images[i] = im;
        }
    }
    void OnEnable() {
        rect.OnIntValueChanged += HandleOnIntValueChanged;
        HandleOnIntValueChanged(rect.CurrHorizontalStep, rect.CurrVerticalStep);
    }
    void OnDisable() {
        rect.OnIntValueChanged -= HandleOnIntValueChanged;
    }

    void HandleOnIntValueChanged(int arg1, int arg2) {
        images[prevStep].sprite = passiveSprite;
        prevStep = arg1;
        images[prevStep].sprite = activeSprite;
    }

    

	
	
}
