/*
 * While enabled, repeatedly takes a pooled object named obj_name from ObjectPooler.current and
 * places it at a random spawn point, as that point's child. When the player enters its trigger, it
 * stops spawning, deactivates everything under the spawn points (which frees those objects for
 * pool reuse) and disables itself.
 */
using System;
using UnityEngine;

public class ObjSpawner : MonoBehaviour
{
    public string obj_name;
    public Transform[] spawnPoints;
    private int spawnPointIndex;
    public float spawnTime = 6;

    /// <summary>
    /// Enabling the component, as ObjSpawnerActivator does, starts spawning again. With spawnTime
    /// 6, spawns come at 6, 12 and 18 seconds.
    /// </summary>
    void OnEnable()
    {
        StartSpawner();
    }

    /// <summary>
    /// This method start the spawner meanwhile the given time.
    /// </summary>
    private void StartSpawner()
    {
        InvokeRepeating("Spawn", spawnTime, spawnTime);
    }

    void Spawn()
    {
        if (Time.timeScale != 0)
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to Length
            // - 1.
            spawnPointIndex = UnityEngine.Random.Range(0, spawnPoints.Length);
            ObjectPooler.current.UseObject(obj_name, spawnPoints[spawnPointIndex]);
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            StopSpawner();
            DisableAllChildren();
            GetComponent<ObjSpawner>().enabled = false;
        }
    }

    /// <summary>
    /// This method stop the spawner.
    /// </summary>
    public void StopSpawner()
    {
        CancelInvoke("Spawn");
    }

    private void DisableAllChildren()
    {
        foreach (var item in spawnPoints)
        {
            for (int i = 0; i < item.childCount; i++)
            {
                item.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
