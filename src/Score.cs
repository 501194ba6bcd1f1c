/*
 * Serializable record of one game's UTC time and points, kept in PersistenceManager's file.
 */
using System;
[Serializable]
public class Score 
{
    public DateTime creationTime;
    public int point;
    public Score()
    {
    }
    public Score(DateTime time ,int point)
    {
        this.creationTime = time;
        this.point = point;
    }
}
