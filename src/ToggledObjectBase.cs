using System;
using UnityEngine;

/// <summary>
/// A mechanic that is switched on and off (by a ToggleBase's events or by itself); listeners get
/// StateAction on every change, and the serialized start state is sent in Start.
/// </summary>
public class ToggledObjectBase : MechanicBase
{
    [SerializeField]
    private ToggleState _state;

    public event Action<ToggleState> StateAction;

    public virtual ToggleState State
    {
        get
        {
            return _state;
        }
        protected set
        {
            _state = value;
            if (StateAction != null)
            {
                StateAction(value);
            }
        }
    }

    public bool isOn
    {
        get { return State == ToggleState.On; }
        set { State = value ? ToggleState.On : ToggleState.Off; }
    }

    protected virtual void Start()
    {
        State = _state;
    }

    public void SwitchOn()
    {
        State = ToggleState.On;
    }

    public void SwitchOff()
    {
        State = ToggleState.Off;
    }
}
