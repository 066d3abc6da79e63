/*
 * Static helpers for building and clearing UI hierarchies and for copying numbers and flags
 * between variables and input controls. The Get overloads leave the target unchanged when the
 * control is null or its text does not parse, so callers can pre-fill defaults.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIHelp
{
    public static void DeleteAllChild(GameObject value)
    {
        DeleteAllChild(value.transform);
    }

    public static void DeleteAllChild(RectTransform value)
    {
        DeleteAllChild(value.transform);
    }

    public static void DeleteAllChild(Transform value)
    {
        // Children are gathered into a list first so the transform is not enumerated while its
        // children are being destroyed.
        List<GameObject> list = new List<GameObject>();
        foreach (Transform item in value.transform)
        {
            list.Add(item.gameObject);
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject.Destroy(list[i]);
        }
    }

    public static GameObject Create(GameObject prefab, Transform parent)
    {
        GameObject result = (GameObject)GameObject.Instantiate(prefab);
        // With worldPositionStays false, the prefab keeps its local layout relative to the new
        // parent.
        result.transform.SetParent(parent, false);
        return result;
    }

    public static void Get(InputField field, ref int value)
    {
        if (field != null)
        {
            int temp = 0;
            // Text such as "12a" or an empty field fails to parse, so value keeps its previous
            // content.
            if (Int32.TryParse(field.text, out temp))
            {
                value = temp;
            }
        }
    }

    public static void Get(InputField field, ref float value)
    {
        if (field != null)
        {
            float temp = 0;
            // Parsing uses the current culture, as ToString does in Set, so the decimal separator
            // follows the system locale.
            if (float.TryParse(field.text, out temp))
            {
                value = temp;
            }
        }
    }

    public static void Get(Toggle toggle, ref bool value)
    {
        if (toggle != null)
        {
            value = toggle.isOn;
        }
    }

    public static void Set(InputField field, int value)
    {
        if (field != null)
        {
            field.text = value.ToString();
        }
    }

    public static void Set(InputField field, float value)
    {
        if (field != null)
        {
            field.text = value.ToString();
        }
    }

    public static void Set(Toggle toggle, bool value)
    {
        if (toggle != null)
        {
            toggle.isOn = value;
        }
    }
}
