using System;
using System.Collections.Generic;

/// <summary>
/// The saved scores. Serializable so BinaryFormatter can write it.
/// </summary>
[Serializable]
public class ScoreCollection
{
    public List<Score> list = new List<Score>();

    public bool isEmpty()
    {
        return list.Count == 0;
    }

    /// <summary>
    /// The whole-number average of the points; 0 when there are none.
    /// </summary>
    public int CalculateAverage()
    {
        if (isEmpty())
        {
            return 0;
        }
        int sum = 0;
        foreach (Score score in list)
        {
            sum += score.point;
        }
        return sum / list.Count;
    }
}
