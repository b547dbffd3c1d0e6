/*
 * When the player enters its trigger, it marks the assigned SwitchLevel as collected and destroys
 * itself.
 */
using UnityEngine;

public class CollectiveObject : MonoBehaviour
{
    public SwitchLevel switchLevelObject;
    private void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            switchLevelObject.TriggerObjectCollect();

            Destroy(gameObject);
        }
    }
}
