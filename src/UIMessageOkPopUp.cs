/*
 * Popup showing the input's "message" entry as text, or clearing the label when that key is
 * absent. The input must not be null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMessageOkPopUp : UIBasePopUp
{
    [SerializeField]
    private Text message;

    public override void Show(Dictionary<string, object> input)
    {
        base.Show(input);
        if (input.ContainsKey("message"))
        {
            message.text = input["message"].ToString();
        }
        else
        {
            message.text = string.Empty;
        }
    }
}
