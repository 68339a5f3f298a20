/*
 * Pool of instances of one prefab. Awake publishes it through the static current field, and Start
 * fills it with pooledAmount inactive copies.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPoolerScript : MonoBehaviour
{
    public Transform Car { get; set; }
    public static ObjectPoolerScript current;
    public GameObject pooledObject;
    public int pooledAmount = 20;
    public bool willGrow;

    public List<GameObject> pooledObjects;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = (GameObject)Instantiate(pooledObject);
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }
    }

    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            // A slot whose object was destroyed is refilled with a fresh inactive copy, and that
            // copy is returned.
            if(pooledObjects[i] == null) //created by some script destroying
            {
                GameObject obj = (GameObject)Instantiate(pooledObject);
                obj.SetActive(false);
                pooledObjects[i] = obj;
                return pooledObjects[i];
            }
            else if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        // When every copy is active, the pool grows by one if willGrow is set and otherwise
        // returns null. With the default of 20 and no growth, at most 20 copies are out at once.
        if (willGrow)
        {
            GameObject obj = (GameObject)Instantiate(pooledObject);
            pooledObjects.Add(obj);
            return obj;
        }

        return null;
    }
}
