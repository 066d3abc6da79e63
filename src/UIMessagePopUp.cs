/*
 * Popup that fills its header and message labels from the input's "header" and "message" entries.
 * A missing key clears that label, so no text carries over from a previous Show. The input must
 * not be null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIMessagePopUp : UIBasePopUp
{
    [SerializeField]
    private Text header;

    [SerializeField]
    private Text message;

    public override void Show(Dictionary<string, object> input)
    {
        base.Show(input);
        if (input.ContainsKey("header"))
        {
            header.text = input["header"].ToString();
        }
        else
        {
            header.text = String.Empty;
        }

        if (input.ContainsKey("message"))
        {
            message.text = input["message"].ToString();
        }
        else
        {
            message.text = String.Empty;
        }
    }
}
