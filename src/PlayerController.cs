using System;

/// <summary>
/// Static events of the ball: every state change, and the win once it is sent.
/// </summary>
public static class PlayerController
{
    public static event Action WinAction;
    public static event Action<PlayerState, PlayerState> StateAction;

    internal static void SendState(PlayerState prev, PlayerState curr)
    {
        if (StateAction != null)
        {
            StateAction(prev, curr);
        }
    }

    internal static void SendWin()
    {
        if (WinAction != null)
        {
            WinAction();
        }
    }
}
