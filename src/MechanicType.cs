/// <summary>
/// What a mechanic reports through MechanicBase.MechanicAction (sounds are picked by it).
/// </summary>
public enum MechanicType
{
    BouncyTouch,
    NoBouncyTouch,
    Cannon,
    CannonPush,
    BreakBox
}
