using System;
using Sytatro;

/// <summary>
/// Holds the ball's state and announces each change: its clip from SoundInfo, _StateAction on this
/// object, then PlayerController.StateAction (which Sytatro.Player.StateAction shares) for everyone.
/// </summary>
public class PlayerBase : XBehaviour
{
    private PlayerState _state;

    public event Action<PlayerState, PlayerState> _StateAction;

    public PlayerState State
    {
        get
        {
            return _state;
        }
        protected set
        {
            if (value == _state)
            {
                return;
            }
            PlayerState prev = _state;
            _state = value;
            UISounds.Play(SoundInfo.Get(value));
            if (_StateAction != null)
            {
                _StateAction(prev, value);
            }
            PlayerController.SendState(prev, value);
        }
    }
}
