/*
 * Spawn picks a random Room_Node-tagged object, creates the player there, registers that node as
 * the respawn point, then removes this component so it cannot spawn again.
 */
using UnityEngine;

public class SpawnPlayer : MonoBehaviour
{
    public GameObject[] spawnNodes;
    public GameObject playerPrefab;

    public void Spawn()
    {
        spawnNodes = GameObject.FindGameObjectsWithTag("Room_Node");

        Transform spawnpoint = spawnNodes[Random.Range(0, spawnNodes.Length)].transform;
        Instantiate(playerPrefab, spawnpoint.position, Quaternion.identity).GetComponent<PlayerBase>().SetCurrentLevel(spawnpoint);

        Destroy(this);
    }
}
