/*
 * Builds a ring of twelve rooms on a unit grid, with x and y from -1 to 2, around an empty 2×2
 * centre, then has the SpawnPlayer on the same object place the player. Start launches
 * CreateLevel, which places one randomly chosen prefab per cell and waits 0.1 s between rooms, so
 * the player appears about 1.2 s later. Corners come from roomCornerPrefabs and the eight edge
 * cells from roomStraightPrefabs. Each array needs at least one entry, since the integer
 * Random.Range picks from 0 to Length-1.
 */
using System.Collections;
using UnityEngine;

public class SimpleLevelGen : MonoBehaviour
{
    [Header("Room prefabs")]
    public GameObject roomEntrancePrefab;
    public GameObject[] roomStraightPrefabs;
    public GameObject[] roomCornerPrefabs;

    SpawnPlayer spawnPlayer;

    void Start()
    {
        // Cached here because Spawn is called only after the rooms exist, and it searches for room
        // nodes at the moment it is called.
        spawnPlayer = GetComponent<SpawnPlayer>();

        StartCoroutine(CreateLevel());
    }

    IEnumerator CreateLevel()
    {
        // Bottom

        GameObject roomCornerBottomLeft = Instantiate(roomCornerPrefabs[Random.Range(0, roomCornerPrefabs.Length)],
                                                      new Vector2(-1, -1),
                                                      Quaternion.identity);

        // Each corner is turned to fit its spot: 180° at bottom left, -90° at bottom right, 90° at
        // top left and 0° at top right.
        roomCornerBottomLeft.transform.Rotate(0, 0, 180);
        // Setting the parent keeps the world position, so the grid stays at these world
        // coordinates wherever the generator sits.
        roomCornerBottomLeft.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomStraightBottom = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                    new Vector2(0, -1),
                                                    Quaternion.identity);

        // The bottom and top rows turn their straights by -90°, while the left and right columns
        // keep the prefab's own orientation.
        roomStraightBottom.transform.Rotate(0, 0, -90);
        roomStraightBottom.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomStraightBottom1 = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                     new Vector2(1, -1),
                                                     Quaternion.identity);

        roomStraightBottom1.transform.Rotate(0, 0, -90);
        roomStraightBottom1.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomCornerBottomRight = Instantiate(roomCornerPrefabs[Random.Range(0, roomCornerPrefabs.Length)],
                                                       new Vector2(2, -1),
                                                       Quaternion.identity);

        roomCornerBottomRight.transform.Rotate(0, 0, -90);
        roomCornerBottomRight.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        // Middle

        GameObject roomStraightLeft = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                  new Vector2(-1, 0),
                                                  Quaternion.identity);

        // Side pieces sit at x -1 and x 2 in rows 0 and 1, between the corner cells of the bottom
        // and top rows.
        roomStraightLeft.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomStraightRight = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                  new Vector2(2, 0),
                                                  Quaternion.identity);

        roomStraightRight.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomStraightLeft1 = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                  new Vector2(-1, 1),
                                                  Quaternion.identity);

        roomStraightLeft1.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomStraightRight1 = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                  new Vector2(2, 1),
                                                  Quaternion.identity);

        roomStraightRight1.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        // Top
        GameObject roomCornerTopLeft = Instantiate(roomCornerPrefabs[Random.Range(0, roomCornerPrefabs.Length)],
                                                      new Vector2(-1, 2),
                                                      Quaternion.identity);

        roomCornerTopLeft.transform.Rotate(0, 0, 90);
        roomCornerTopLeft.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomStraightTop = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                    new Vector2(0, 2),
                                                    Quaternion.identity);

        roomStraightTop.transform.Rotate(0, 0, -90);
        roomStraightTop.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomStraightTop1 = Instantiate(roomStraightPrefabs[Random.Range(0, roomStraightPrefabs.Length)],
                                                     new Vector2(1, 2),
                                                     Quaternion.identity);

        roomStraightTop1.transform.Rotate(0, 0, -90);
        roomStraightTop1.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        GameObject roomCornerTopRight = Instantiate(roomCornerPrefabs[Random.Range(0, roomCornerPrefabs.Length)],
                                                       new Vector2(2, 2),
                                                       Quaternion.identity);
        roomCornerTopRight.transform.parent = transform;

        yield return new WaitForSeconds(0.1f);

        // This runs only after all twelve rooms exist, so the Room_Node search inside Spawn can
        // find their nodes.
        spawnPlayer.Spawn();

        // Removes only this component, which ends the coroutine; the rooms stay as children of the
        // object.
        Destroy(this);
    }
}
