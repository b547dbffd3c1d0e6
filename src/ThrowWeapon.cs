/*
 * Throws a knife along the object's up axis on each left click, with a cooldown between throws and
 * a bar sprite that advances with each throw.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ThrowWeapon : MonoBehaviour
{
    public GameObject knifePrefab;
    public int knifeThrowForce;
    public int knifeThrowCooldown;
    private int currentThrown;

    [Header("UI")]
    public Image throwableBarImage;

    public Sprite[] throwableBarTypes;

    private int throwableBarTypeIndex;

    bool canThrow = true;
    private int maxThrows = 3;

    private void Start()
    {
        throwableBarImage.sprite = throwableBarTypes[0];
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && canThrow)
        {
            // On the third click currentThrown is 2. Destroy waits until the end of the frame, so
            // this throw still spawns its knife and advances the bar before the component and its
            // coroutine are removed.
            if (currentThrown == maxThrows - 1)
            {
                Destroy(this);
            }

            StartCoroutine(Throw());
            canThrow = false;
        }
    }


    IEnumerator Throw()
    {
        GameObject knife = Instantiate(knifePrefab, transform.position, transform.rotation);
        knife.GetComponent<Rigidbody2D>().AddForce(transform.up * knifeThrowForce);

        throwableBarTypeIndex++;
        // Three throws reach index 3, so throwableBarTypes needs four sprites.
        throwableBarImage.sprite = throwableBarTypes[throwableBarTypeIndex];

        yield return new WaitForSeconds(knifeThrowCooldown);

        currentThrown++;

        canThrow = true;
    }
}
