/*
 * Popup that shows a store item's icon and name for a given item type. It can replace the text
 * with a direct "text" entry. A null input only opens the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIRestorePopUp : UIBasePopUp
{
    [SerializeField]
    Image icon;

    [SerializeField]
    Text text;

    public override void Show(Dictionary<string, object> input)
    {
        base.Show(input);

        if (input != null)
        {
            if (input.ContainsKey("type"))
            {
                // The type lookup, including the name, only happens when an icon label is
                // assigned.
                if (icon != null)
                {
                    MySoomlaStore.ItemType type = (MySoomlaStore.ItemType)(int)input["type"];
                    var info = MySoomlaStore.MarketItemList.Item(type);
                    if (info != null && icon != null && info.Icon != null)
                    {
                        icon.sprite = info.Icon;
                    }

                    // If no item info is found, the name is left as it is.
                    if (info != null)
                    {
                        text.text = info.Name;
                    }
                }
            }

            // Applied after the type lookup, so an explicit "text" entry replaces the item name.
            if (input.ContainsKey("text"))
            {
                if (text != null)
                {
                    text.text = (string)input["text"];
                }
            }
        }
    }
}
