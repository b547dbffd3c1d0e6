/*
 * On hitting anything, the knife drops its physics, sticks to what it hit by parenting, and is
 * destroyed five seconds later.
 */
using UnityEngine;

public class Knife : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision2D)
    {
        if (collision2D.collider)
        {
            Destroy(GetComponent<BoxCollider2D>());
            Destroy(GetComponent<Rigidbody2D>());

            transform.parent = collision2D.transform;

            Destroy(gameObject, 5f);
        }
            
    }


}
