/*
 * Acts as a level exit. Once its collectible has been taken, the player entering the trigger moves
 * to the next level; on the last level, the act is saved and scene 0 loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SwitchLevel : MonoBehaviour
{
    public GameObject disableCurrentLevel;
    public GameObject enableNextLevel;
    public Transform nextLevelSpawnpoint;

    public bool collectiveObjectCollected;
    public bool isLastLevel;

    public int currentAct;


    void Start()
    {
        // Needs a Player-tagged object with a PlayerBase to exist already, and a child named
        // "Spawnpoint" under this object's parent.
        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerBase>().SetCurrentLevel(transform.parent.Find("Spawnpoint"));
    }



    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player" && collectiveObjectCollected == true)
        {
            if (!isLastLevel)
            {
                // Activating the next level first lets any SwitchLevel inside it run Start, which
                // points respawns at that level's Spawnpoint.
                enableNextLevel.SetActive(true);

                col.transform.position = new Vector3(nextLevelSpawnpoint.position.x, nextLevelSpawnpoint.position.y, 0);
                disableCurrentLevel.SetActive(false);
            }
            else
            {
                GameManager.SaveProgress(currentAct);
                SceneManager.LoadScene(0);
            }
        }
    }

    public void TriggerObjectCollect()
    {
        collectiveObjectCollected = true;
    }
}
