/// <summary>
/// Saves and loads one object; false means the operation failed.
/// </summary>
public interface ISaverLoader
{
    bool Save<T>(T source);
    bool Load<T>(ref T source);
}
