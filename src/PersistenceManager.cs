/*
 * Stores the five most recent game scores as a binary-serialized ScoreCollection in a file under
 * Application.persistentDataPath. Persist(Score) loads the file, appends while fewer than five
 * scores exist and otherwise overwrites the oldest, then rewrites the whole file.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System;

public class PersistenceManager
{

    static readonly string FILE_PATH = Application.persistentDataPath + "/dinoSkyInfo.dat";

    public static void Persist(Score score)
    {
        ScoreCollection collection = Load();

        if(collection == null || collection.isEmpty()){
            collection = new ScoreCollection();
            collection.list.Add(score);
        }else{
            if(collection.list.Count < 5){
                collection.list.Add(score);
            }else{
                UpdateOldestScore(collection.list, score);
            }
        }

        Persist(collection);
    }

    /// <summary>
    /// Finds the entry with the earliest creationTime. With equal times the first one wins because
    /// the comparison is strict, so times 3, 1, 1, 5, 4 select index 1.
    /// </summary>
    private static void UpdateOldestScore(System.Collections.Generic.List<Score> list, Score score)
    {
        int index = 0;
        for (int i = 1; i < list.Count; i++)
        {
            if(list[i].creationTime.CompareTo(list[index].creationTime) < 0){
                index = i;
            }
        }

        list[index] = score;
    }

    public static void Persist(ScoreCollection collection)
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates an existing file, so each call replaces the stored collection.
        using (FileStream file = File.Create(FILE_PATH))
        {
            bf.Serialize(file, collection);
        }
    }

    /// <summary>
    /// Returns null when no file exists yet. Persist and HasScore treat that as having no scores.
    /// </summary>
    public static ScoreCollection Load()
    {
        if (File.Exists(FILE_PATH))
        {
            BinaryFormatter bf = new BinaryFormatter();
            using (FileStream file = File.Open(FILE_PATH, FileMode.Open))
            {
                return (ScoreCollection)bf.Deserialize(file);
            }
        }
        return null;
    }

    public static bool HasScore()
    {
        ScoreCollection collection = Load();
        return collection != null && collection.list.Count > 0;
    }
}
