/*
 * Keeps a list of reusable GameObjects for each prefab, built in Awake by the first instance,
 * which becomes current. An object counts as free while inactive, so callers return it just by
 * deactivating it. The UseObject overloads fetch a free object by prefab name, place and parent
 * it, then activate it, adding instances when needed. The ClearPool methods destroy every object
 * of one type, optionally after a delay in real time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPooler : MonoBehaviour {

	public static ObjectPooler current;
	public GameObject[] objectPrefabs;
    /// <summary>
    /// pooledObjects[i] holds the instances of objectPrefabs[i], and amountToBuffer[i] is the
    /// starting count for that prefab, so the three arrays share indices.
    /// </summary>
    public List<GameObject>[] pooledObjects;
    public int objectCount;
    public int[] amountToBuffer;
    public bool willGrow = true;

    void Awake()
    {
        
        if (current == null)
        {
            current = this;
            pooledObjects = new List<GameObject>[objectPrefabs.Length];
            Init();
        }
        else if(current != this){
            Debug.Log("Object Pooler----->>>>> curren!= this ");
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Creates amountToBuffer[i] copies of each prefab, so amountToBuffer needs at least as many
    /// entries as objectPrefabs.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            pooledObjects[i] = new List<GameObject>();
            for (int j = 0; j < amountToBuffer[i]; j++)
            {
                GameObject obj = Instantiate(objectPrefabs[i]);

                // Instantiate names the copy after the prefab plus a "(Clone)" suffix. Renaming it
                // to the bare prefab name lets PoolObject match it to its list.
                obj.name = objectPrefabs[i].name;

                PoolObject(obj);
            }
        }
    }

    /// <summary>
    /// Uses the transform's position and rotation and makes the object its child, which ObjSpawner
    /// relies on to clear spawned objects.
    /// </summary>
    public GameObject UseObject(string type, Transform parent)
    {
        return UseObject(type, parent.position, parent.rotation, parent);
    }

    public GameObject UseObject(string type, Vector3 position, Quaternion rotation, Transform parent)
    {
        return UseObject(type, position, rotation, true, parent);
    }

    /// <summary>
    /// The parent passed is null, so SetParent(null) moves the object to the scene root and
    /// detaches it from any earlier spawn point.
    /// </summary>
    public GameObject UseObjectWithNoParent(string type, Vector3 position, Quaternion rotation)
    {
        return UseObject(type, position, rotation, true, null);
    }

    /// <summary>
    /// Returns null with nothing changed when no prefab has that name, or when the pool is
    /// exhausted and willGrow is false. Otherwise the object is placed before SetActive(true), so
    /// it is already in position when it activates.
    /// </summary>
    private GameObject UseObject(string type, Vector3 position, Quaternion rotation, bool hasParent, Transform parent)
    {
        GameObject obj = GetObjectForType(type);
        if (obj != null)
        {
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            if (hasParent)
            {
                obj.transform.SetParent(parent);
            }
                
            obj.SetActive(true);
        }
        return obj;
    }



	private void setActiveRecursively(GameObject obj)
	{
		
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			obj.transform.GetChild(i).gameObject.SetActive(true);
		}
		obj.SetActive(true);
	}
    /// <summary>
    /// Matches the first prefab named objectType and returns its first inactive instance, which
    /// stays inactive until the caller activates it. If every instance is active, it adds a new one
    /// only when willGrow is set. An empty list always gets a new instance, even with willGrow off,
    /// for example after ClearPoolForType. The break after an exhausted, non-growing list ends the
    /// search, so the method returns null.
    /// </summary>
    public GameObject GetObjectForType(string objectType)
    {

        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            GameObject prefab = objectPrefabs[i];

            if (prefab.name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    List<GameObject> listObj = pooledObjects[i];
                    for (int j = 0; j < listObj.Count; j++)
                    {
                        if (!listObj[j].activeInHierarchy)
                        {
                            return listObj[j];
                        }
                    }
					
                    if (willGrow)
                    {
                        GameObject obj = Instantiate(objectPrefabs[i]);
                        obj.SetActive(false);
                        pooledObjects[i].Add(obj);
                        objectCount++;
                        return obj;
                    }
                }
                else
                {
                    GameObject obj = Instantiate(objectPrefabs[i]);
                    obj.SetActive(false);
                    pooledObjects[i].Add(obj);
                    objectCount++;
                    return obj;
                }
                break;// break for-cikis noktasi
            }
        }
		return null;
    }

    public void ClearPoolForType(string objectType)
    {
        ClearPoolForObjType(objectType);
    }

    /// <summary>
    /// Waits 2.4 seconds of real time, so the wait still ends while Time.timeScale is 0, then
    /// clears the type.
    /// </summary>
    public void ClearPoolForTypeWithDelay(string objectType)
    {
        StartCoroutine(getReady(objectType));
    }

    IEnumerator getReady(string objectType)
    {
        yield return StartCoroutine(WaitForRealSeconds(2.4f));

        ClearPoolForObjType(objectType);
    }

    /// <summary>
    /// Polls Time.realtimeSinceStartup once per frame because WaitForSeconds uses scaled time and
    /// would stall while the game is frozen.
    /// </summary>
    IEnumerator WaitForRealSeconds(float waitTime)
    {
        float endTime = Time.realtimeSinceStartup + waitTime;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Destroys every pooled object of the type, active ones included, and empties its list. The
    /// next request for that type creates a fresh object.
    /// </summary>
    private void ClearPoolForObjType(string objectType)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            GameObject prefab = objectPrefabs[i];

            if (prefab.name == objectType)
            {
                if (pooledObjects[i].Count > 0)
                {
                    List<GameObject> listObj = pooledObjects[i];
                    while (listObj.Count > 0)
                    {
                        GameObject obj = listObj[0];
                        listObj.RemoveAt(0);
                        Object.Destroy(obj);
                    }
                }
                break;// break for-cikis noktasi
            }
        }

    }

    /// <summary>
    /// Adds obj to the list of the prefab with the same name and deactivates it. An object whose
    /// name matches no prefab is left untouched.
    /// </summary>
    void PoolObject(GameObject obj)
    {
        for (int i = 0; i < objectPrefabs.Length; i++)
        {
            if (objectPrefabs[i].name == obj.name)
            {
                obj.SetActive(false);
                pooledObjects[i].Add(obj);
                objectCount++;
                return;
            }
        }
    }
}
