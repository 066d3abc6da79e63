/// <summary>
/// Outcome of one play of a level: stars collected, seconds played and whether every goal was met.
/// </summary>
public class LevelResult
{
    public int StarCount { get; private set; }
    public float LevelTime { get; private set; }
    public bool IsMedal { get; private set; }

    public LevelResult(int starCount, float levelTime, bool isMedal)
    {
        StarCount = starCount;
        LevelTime = levelTime;
        IsMedal = isMedal;
    }
}
