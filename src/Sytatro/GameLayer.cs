namespace Sytatro
{
    /// <summary>
    /// Unity layer indexes used by the game's code.
    /// </summary>
    public enum GameLayer
    {
        Debris = 8
    }
}
