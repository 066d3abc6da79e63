using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Catmull-Rom spline helpers. The curve passes through start at t=0 and end at t=1, while previous
/// and next shape the tangents.
/// </summary>
public class CatmullRom
{
    /// <summary>
    /// Получение точки между точками start, end с использованием двух точек для определения направления: previous, next
    /// </summary>
    /// <param name="previous"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="next"></param>
    /// <param name="percentComplete">the amount of points wanted on the line (0 is 0%, 1 is 100%)</param>
    /// <returns></returns>
    public static Vector3 Subdivide(Vector3 previous, Vector3 start, Vector3 end, Vector3 next, float percentComplete)
    {
        // At percentComplete 0.5 the weights are -0.0625, 0.5625, 0.5625, -0.0625, and they sum to
        // 1.
        float percentComplete2 = percentComplete * percentComplete; //Squared of percentComplete
        float percentComplete3 = percentComplete2 * percentComplete; //Cubed of percentComplete

        //Standard Catmull Rom Spline:
        //Equation is from “Cubic Hermite Spline” by Wikipedia
        //http://en.wikipedia.org/wiki/Cubic_Hermite_spline
        return
            //We get the interpolation of the points by using the Tension Matrix
            previous * (-0.5f * percentComplete3 + percentComplete2 - 0.5f * percentComplete) +
            start * (1.5f * percentComplete3 + -2.5f * percentComplete2 + 1.0f) +
            end * (-1.5f * percentComplete3 + 2.0f * percentComplete2 + 0.5f * percentComplete) +
            next * (0.5f * percentComplete3 - 0.5f * percentComplete2);
    }

    /// <summary>
    /// Получение точки между точками start, end с использованием двух точек для определения направления: previous, next
    /// </summary>
    /// <param name="previous"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="next"></param>
    /// <param name="percentComplete">the amount of points wanted on the line (0 is 0%, 1 is 100%)</param>
    /// <returns></returns>
    public static Vector2 Subdivide(Vector2 previous, Vector2 start, Vector2 end, Vector2 next, float percentComplete)
    {
        float percentComplete2 = percentComplete * percentComplete; //Squared of percentComplete
        float percentComplete3 = percentComplete2 * percentComplete; //Cubed of percentComplete

        //Standard Catmull Rom Spline:
        //Equation is from “Cubic Hermite Spline” by Wikipedia
        //http://en.wikipedia.org/wiki/Cubic_Hermite_spline
        return
            //We get the interpolation of the points by using the Tension Matrix
            previous * (-0.5f * percentComplete3 + percentComplete2 - 0.5f * percentComplete) +
            start * (1.5f * percentComplete3 + -2.5f * percentComplete2 + 1.0f) +
            end * (-1.5f * percentComplete3 + 2.0f * percentComplete2 + 0.5f * percentComplete) +
            next * (0.5f * percentComplete3 - 0.5f * percentComplete2);
    }


    public delegate Vector2 ToVector2<T>(T v);


    /// <summary>
    /// Samples the segment after index in steps of 1/sliceCount. sliceCount 0 gives an infinite
    /// step and only the t=0 point. Half a step of slack keeps t=1 despite float accumulation.
    /// </summary>
    public static List<Vector2> Subdivide<T>(IList<T> points, ToVector2<T> convertor, int index, int sliceCount, bool loop)
    {
        List<Vector2> result = new List<Vector2>();

        if (points.Count > 0)
        {
            float percentComplete = 1f / sliceCount; //percentComplete is the amount of points wanted on the line (0 is 0%, 1 is 100%)
            Vector2[] points4 = DetermineInterpolatePoints<T>(points, convertor, index, loop);

            for (float i = 0; i < 1 + percentComplete / 2; i += percentComplete)
            {
                result.Add(Subdivide(points4[0], points4[1], points4[2], points4[3], i));
            }
        }

        return result;
    }


    /// <summary>
    /// Adds the spline point to stayPoint as an offset. If points is empty, stayPoint comes back
    /// unchanged.
    /// </summary>
    public static Vector3 Subdivide<T>(Vector3 stayPoint, IList<T> points, ToVector2<T> convertor, int index, float percent, bool loop)
    {
        if (points.Count > 0)
        {
            Vector2[] points4 = DetermineInterpolatePoints<T>(points, convertor, index, loop);

            Vector3 d = (Vector3)Subdivide(points4[0], points4[1], points4[2], points4[3], percent);
            stayPoint += d;
        }

        return stayPoint;
    }


    /// <summary>
    /// Picks the four control points around index. Without loop, missing neighbours repeat the edge
    /// point; with loop, they wrap around. An empty list throws on the modulo by zero.
    /// </summary>
    static Vector2[] DetermineInterpolatePoints<T>(IList<T> points, ToVector2<T> convertor, int index, bool loop)
    {
        // The modulo keeps indexes past the end in range. A negative index stays negative.
        index %= points.Count;
        int lastIndex = points.Count - 1;

        Vector2 start = convertor(points[index]);
        Vector2 previous = start;
        if (index > 0)
        {
            previous = convertor(points[index - 1]);
        }
        else if (loop)
        {
            previous = convertor(points[lastIndex]);
        }

        index++;

        if (index > lastIndex)
        {
            if (loop)
            {
                index = 0;
            }
            else
            {
                // Without loop, the last point's segment collapses to end == start.
                index--;
            }
        }

        Vector2 end = convertor(points[index]);
        Vector2 next = end;
        index++;

        if (index > lastIndex)
        {
            if (loop)
            {
                next = convertor(points[0]);
            }
        }
        else
        {
            next = convertor(points[index]);
        }

        return new Vector2[] { previous, start, end, next };
    }
}
