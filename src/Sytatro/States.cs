namespace Sytatro
{
    /// <summary>
    /// The ball's states (also named PlayerState). PlayerInput takes aim input in Basic, Targeting and
    /// PowerTargeting; the three portal states are the phases of a teleport.
    /// </summary>
    public enum States
    {
        Basic,
        Targeting,
        PowerTargeting,
        Fly,
        BubbleFly,
        PortalEnter,
        PortalHide,
        PortalExit,
        Winner
    }
}
