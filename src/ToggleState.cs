/// <summary>
/// Two switch states; ToggledObjectBase holds one and sends each change through StateAction.
/// </summary>
public enum ToggleState
{
    Off,
    On
}
