using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{
    public GameObject[] spawnNodes;
    public GameObject playerPrefab;

    public void Spawn()
    {
        // Needs at least one Room_Node-tagged object. The component then removes itself, so this
        // runs once.
        spawnNodes = GameObject.FindGameObjectsWithTag("Room_Node");

        Instantiate(playerPrefab, spawnNodes[Random.Range(0, spawnNodes.Length)].transform.position, Quaternion.identity);

        Destroy(this);
    }
}
