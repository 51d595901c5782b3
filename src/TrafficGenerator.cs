/*
 * Keeps traffic spawned ahead of this object along z and removes it behind, once per physics step.
 * Each step scans the tracked objects, destroys those more than screenWidthInPoints behind, and if
 * the furthest one is less than that distance ahead, spawns one more a random gap beyond it. The
 * window size comes from the main camera in Start.
 */
using System.Collections.Generic;
using UnityEngine;
 
public class TrafficGenerator : MonoBehaviour
{
    public GameObject[] availableObjects;
    public List<GameObject> objects;
 
    public float objectsMinDistance;
    public float objectsMaxDistance;
    public float objectsMinZ;
    public float objectsMaxZ;
    public float objectsMinRotation = -45.0f;
    public float objectsMaxRotation = 45.0f;

	int[] arrR = {-3,-4,-5,-6,-7};

    private float screenWidthInPoints;
 
    void AddObject(float lastObjectZ)
    {
        int randomIndex = Random.Range(0, availableObjects.Length);
        GameObject obj = (GameObject)Instantiate(availableObjects[randomIndex]);
 
        float objectPositionZ = lastObjectZ + Random.Range(objectsMinDistance, objectsMaxDistance);
        // The x lane comes from the z range fields; values in (-1.5, 0) become -3.5 and values in
        // [0, 1.5) become 3.5, so e.g. 0.7 becomes 3.5 while -2 is kept.
        float randomZ = Random.Range(objectsMinZ, objectsMaxZ);
		if (randomZ > -1.5f && randomZ < 0) {
			randomZ = -3.5f;
		} else if (randomZ < 1.5f && randomZ >= 0) {
			randomZ = 3.5f;
		}

        obj.transform.position = new Vector3(randomZ, 0, objectPositionZ);
 
        objects.Add(obj);
    }
 
    void GenerateObjectsIfRequired()
    {
        float playerZ = transform.position.z;
        float removeObjectsBeforeZ = playerZ - screenWidthInPoints;
        float addObjectsBeforeZ = playerZ + screenWidthInPoints;
 
        // Starting at 0 means that with no tracked objects, the first spawn is one random gap past
        // z = 0.
        float lastObjectZ = 0.0f;
 
        // Removals are collected first, because removing from the list while a foreach enumerates
        // it throws.
        List<GameObject> objectsToRemove = new List<GameObject>();
 
        foreach (GameObject obj in objects)
        {
            float objZ = obj.transform.position.z;
            lastObjectZ = Mathf.Max(lastObjectZ, objZ);
 
            if (objZ < removeObjectsBeforeZ)
            {
                objectsToRemove.Add(obj);
            }
        }
 
        foreach (GameObject obj in objectsToRemove)
        {
            objects.Remove(obj);
            Destroy(obj);
        }
 
        // At most one object is added per physics step.
        if (lastObjectZ < addObjectsBeforeZ)
        {
            AddObject(lastObjectZ);
        }
    }
 
    void Start()
    {
        // E.g. an orthographic size of 5 and a 16:9 aspect give 200 × 1.78 ≈ 356 units.
        float height = 40.0f * Camera.main.orthographicSize;
        screenWidthInPoints = height * Camera.main.aspect;
    }
 
    void FixedUpdate()
    {
		GenerateObjectsIfRequired();
    }
}
