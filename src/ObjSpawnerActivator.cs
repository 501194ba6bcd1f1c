/*
 * When the player enters this trigger, it enables each listed ObjSpawner, and each one's OnEnable
 * starts its repeated spawning.
 */
using UnityEngine;
public class ObjSpawnerActivator : MonoBehaviour {
    public ObjSpawner[] spawners;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            foreach (var item in spawners)
            {

                item.enabled = true;
            }
        }
    }
}
