/*
 * Pushes itself toward the player when it is within 0.3 units and has a clear line of sight, then
 * waits two seconds before it can push again. Touching the player deals one hit and destroys the
 * grenade.
 */
using System.Collections;
using UnityEngine;

public class EnemyFlowGranade : MonoBehaviour
{
    Rigidbody2D rigidbody2D;
    Transform target;

    private int thrustForce = 200;
    private int coolDown = 2;
    private float radius = 0.3f;

    private bool canThrust = true;
    
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        rigidbody2D = GetComponent<Rigidbody2D>();
        // This is a global Physics2D setting. The linecast below, which starts inside the
        // grenade's own collider, skips that collider, and so does every other physics query in
        // the scene.
        Physics2D.queriesStartInColliders = false;
    }

    private void Update()
    {
        float distance = Vector2.Distance(transform.position, target.position);

        if (distance < radius && canThrust)
        {
            if (Physics2D.Linecast(transform.position, target.position).collider.tag == "Player")
            {
                canThrust = false;
                StartCoroutine(Thrust());
            }
        }
    }

    IEnumerator Thrust()
    {
        // The force scales with the offset, so at 0.2 units it is 0.2 × 200 = 40; the closer the
        // player, the weaker the push.
        rigidbody2D.AddForce((target.position - transform.position) * thrustForce);

        yield return new WaitForSeconds(coolDown);
        canThrust = true;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerBase>().TakeDamage();
            Debug.Log("Damage dealt to player by granade.");
            Destroy(gameObject);
        }
    }
}
