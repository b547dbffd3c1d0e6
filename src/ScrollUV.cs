/*
 * Moves its material's texture offset, either from the object's position for parallax or steadily
 * over time when autoScroll is set.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour
{
    private MeshRenderer meshRenderer;
    private Material material;
    private Vector2 offset;

    public bool autoScroll;
    public float scrollSpeed;

    public float parralaxEffect = 2f;


    void Start()
    {
        meshRenderer = GetComponent<MeshRenderer>();
        material = meshRenderer.material;
    }

    void Update()
    {
        if(!autoScroll)
        {
            // The three negations leave offset.y = -x / (scale.x × parralaxEffect), so x 4, scale
            // 1 and effect 2 give -2. The texture axes are swapped relative to the world axes.
            offset.y = -transform.position.x / -transform.localScale.x / -parralaxEffect;
            offset.x = transform.position.y / transform.localScale.y / parralaxEffect;
            material.mainTextureOffset = offset;
        }

        else
        {
            offset.x += parralaxEffect * scrollSpeed * Time.deltaTime;
            offset.y += parralaxEffect * scrollSpeed * Time.deltaTime;

            material.mainTextureOffset = offset;
        }


    }
}
