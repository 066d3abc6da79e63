/// <summary>
/// Units of PlayerInput's radii: world units, pixels, or fractions of the screen width.
/// </summary>
public enum SpriteScale
{
    World,
    Pixel,
    ScreenRelative
}
