/*
 * Fills up to two condition elements from the current level's day-mode conditions on enable.
 * UpdateUI puts the first condition in first, then either puts the second in second and shows the
 * plus sign, or hides second and the plus sign. Set copies a condition's description text, sprite,
 * number anchors, number and color into whichever optional element fields are assigned. Time
 * conditions are split into two two-digit parts.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIConditionList : MonoBehaviour {

    /// <summary>
    /// Element slots for the first and second condition shown.
    /// </summary>
    [SerializeField]UIConditionList.UIConditionElement first,second;
    [SerializeField]
    GameObject plus;

    [Serializable]
    class UIConditionElement {
        public Image image;
        public Text number;
        public Text addNumber;
        public Text description;

        
        public RectTransform numberTransform;
        public GameObject root;

    }

    /// <summary>
    /// Holds the same list object as the level's Conditions, not the copied array passed to
    /// UpdateUI.
    /// </summary>
    [SerializeField]
    List<ConditionInfo> infoList;
    void OnEnable() {
        if (GameController.CurrLevelInfo != null) {
            UpdateUI(GameController.CurrLevelInfo.DayMode.Conditions.ToArray());
            infoList = GameController.CurrLevelInfo.DayMode.Conditions;

        } else {
            infoList = null;
            UpdateUI(null);
        }
    }
    void UpdateUI(ConditionInfo[] infoList) {
        // A null or empty array changes nothing, so both elements and the plus sign keep their
        // previous state.
        if (infoList != null && infoList.Length > 0) {
            Set(infoList[0], first);
            if (infoList.Length > 1) {
                Set(infoList[1], second);

                plus.SetActive(true);
            } else {
                Set(null, second);

                plus.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A null info, or one with no description, hides the element's root. Otherwise every optional
    /// field that is assigned gets filled from the condition's description.
    /// </summary>
    void Set(ConditionInfo info, UIConditionElement element) {

        if (info != null) {
            ConditionDescription description = ConditionDescriptionList.Get(info.Type, info.Value);

            if (description == null) {
                Debug.LogWarning(string.Format("UIConditionList.Set(info({0},{1}), ) no description ", info.Type, info.Value));
                Set(null, element);
                return;
            }
            if (element.description != null) {
                element.description.text = description.Description(info.Value);
            }

            if (element.image != null) {
                element.image.sprite = description.Sprite;
            }

            if (element.numberTransform != null) {
                element.numberTransform.anchorMax = description.AnchorMax;
            }
            if (element.numberTransform != null) {
                element.numberTransform.anchorMin = description.AnchorMin;
            }

            // For time, Value is split by 60 into quotient and remainder: for example, 125 puts
            // "02" in number and "05" in addNumber.
            if (info.Type != ConditionType.time) {
                if (element.number != null) {
                 
                    { element.number.text = info.Value.ToString(); }

                }
                if (element.number != null) {
                    element.number.color = description.Color;
                }
                if (element.addNumber != null) {
                    // Clears any remainder text left on this element by an earlier time condition.
                    element.addNumber.text = string.Empty;
                }
                
            } else {
                if (element.number != null) {

                    { element.number.text = GetNumber(info.Value / 60, 2); }

                }
                if (element.number != null) {
                    element.number.color = description.Color;
                }
                if (element.addNumber != null) {
                    element.addNumber.text = GetNumber(info.Value % 60, 2);
                }
                if (element.addNumber != null) {
                    element.addNumber.color = description.Color;
                }
            }
            if (element.root != null) {
                element.root.SetActive(true);
            }
        } else {

           
                element.root.SetActive(false);
           
        }
    }

    /// <summary>
    /// Left-pads with zeros to at least signCount characters and keeps longer results: (5, 2) gives
    /// "05", and (123, 2) gives "123".
    /// </summary>
    public static string GetNumber(int number, int signCount) {
        string result = number.ToString();

        for (; result.Length < signCount; result = "0" + result) ;

        return result;
    }
}
