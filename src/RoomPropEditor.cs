/*
 * Spawns a random prop at its node, turns it by a random multiple of 90°, and parents it here.
 */
using UnityEngine;

public class RoomPropEditor : MonoBehaviour
{
    public RoomPropNode propNode;
    float targetRotation;

    void Start()
    {
        targetRotation = Random.Range(0, 360);
        // Whole degrees from 0 to 359 snap to the nearest 90: 137 gives 180, and 315 or more gives
        // 360, which is the same as 0.
        targetRotation = Mathf.Round(targetRotation / 90) * 90;

        GameObject go = Instantiate(propNode.propPrefabs[Random.Range(0, propNode.propPrefabs.Length)],
                          propNode.propNode.position,
                          Quaternion.Euler(0, 0, targetRotation));

        go.transform.parent = transform;
    }
}



[System.Serializable]
public class RoomPropNode
{
    public Transform propNode;
    public GameObject[] propPrefabs;
}
