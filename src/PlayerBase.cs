/*
 * Drives the player: it aims at the mouse, dashes while the right button is held, stops on any
 * collision and tracks health. Each hit before the last moves the health bar to its next sprite
 * and returns the player to the spawnpoint given through SetCurrentLevel. The final hit loads
 * scene 0.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerBase : MonoBehaviour
{
    public Transform currentLevelSpawnpoint;

    bool hasShield;
    bool canShield;

    [Header("Player")]
    int health = 5;

    int dashForce = 5;

    [Header("UI")]
    public Image healthbarImage;

    public Sprite[] healthBarTypes;

    private int healthBarTypeIndex;

    [Header("Input")]
    KeyCode Dash = KeyCode.Mouse1;

    [Header("Abilities")]


    private float shieldLifetime = 5f;

    private float shieldCooldownTime = 5f;


    Camera mainGameCamera;

    Rigidbody2D rigidbody2D;

    // Start is called before the first frame update
    void Start()
    {
        mainGameCamera = Camera.main;
        rigidbody2D = GetComponent<Rigidbody2D>();

        healthbarImage.sprite = healthBarTypes[0];
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 objectPos = Camera.main.WorldToScreenPoint(transform.position);

        Vector3 mousePos = Input.mousePosition - objectPos;

        float angle = Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg;
        // Subtracting 90° points the sprite's up axis at the mouse. A cursor straight to the right
        // gives 0°, so the rotation is -90° and up points along +x.
        transform.rotation = Quaternion.AngleAxis(angle - 90, Vector3.forward);



        if (Input.GetKey(Dash))
        {
            // Force is added on every frame the button is held, not just once.
            rigidbody2D.AddForce(transform.up * dashForce);
        }

        if(Input.GetKeyDown(KeyCode.E))
        {
            TakeDamage();
        }
    }



    IEnumerator Reload(string state)
    {

        // Only "Shield" does anything: after shieldCooldownTime seconds, canShield becomes true.
        if (state == "Shield")
        {
            yield return new WaitForSeconds(shieldCooldownTime);
            canShield = true;
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.collider)
        {
            rigidbody2D.velocity = Vector2.zero;
        }
    }

    public void SetCurrentLevel(Transform spawnPoint)
    {
        currentLevelSpawnpoint = spawnPoint;
    }


    public void TakeDamage()
    {
        // From 5, health takes four hits to reach 1, using bar indices 1 to 4, so healthBarTypes
        // needs five sprites; the fifth hit kills the player.
        if (health == 1)
        {
            Die();
        }
        else
        {
            health--;

            healthBarTypeIndex++;
            healthbarImage.sprite = healthBarTypes[healthBarTypeIndex];

            // Relies on a SwitchLevel or SpawnPlayer having set the spawnpoint already.
            transform.position = currentLevelSpawnpoint.position;
        }
    }

    public void Die()
    {
        SceneManager.LoadScene(0);
    }
}
