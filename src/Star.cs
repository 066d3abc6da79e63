using UnityEngine;

/// <summary>
/// A star of the level: the ball touching it collects it for the level's statistic, and it goes away.
/// </summary>
public class Star : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            LevelStatistic.Add(ConditionType.star);
            Destroy(gameObject);
        }
    }
}
