/*
 * Pairs a pop-up type with an optional dictionary of named inputs that the pop-up manager passes
 * to that pop-up's Show; both are fixed at construction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UIPopUpMessage
{
    [SerializeField, ReadOnly] private PopUpType _popUpType;

    public PopUpType PopUpType
    {
        get { return _popUpType; }
    }

    public Dictionary<string, object> InputObj { get; private set; }

    public UIPopUpMessage(PopUpType popUpType, Dictionary<string, object> input = null)
    {
        _popUpType = popUpType;
        // The input defaults to null when none is given, and the receiving pop-up gets that null
        // as-is.
        this.InputObj = input;
    }
}
