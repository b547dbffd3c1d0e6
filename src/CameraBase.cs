/*
 * Eases the camera toward a target on each physics step and zooms the orthographic size from the
 * scroll wheel. The target starts as the Player-tagged object. SetTarget swaps it for some seconds
 * and then restores the player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraBase : MonoBehaviour
{
    Transform player;
    Transform currentTarget;

    Camera thisCamera;

    private float smoothSpeed = 0.2f;

    Vector3 offset = new Vector3(0, 0, -4);

    float zoomLevel = 1;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        currentTarget = player;

        thisCamera = GetComponent<Camera>();
    }


    void Update()
    {
        if (Input.GetAxis("Mouse ScrollWheel") != 0f)
        {
            // The scroll value is subtracted, so scrolling forward by 0.1 turns size 1 into 0.9,
            // and the result is clamped to 0.75–2.5.
            thisCamera.orthographicSize = Mathf.Clamp(thisCamera.orthographicSize + -Input.GetAxis("Mouse ScrollWheel"), 0.75f, 2.5f);
        }
    }

    void FixedUpdate()
    {
        if (currentTarget != null)
        {
            Vector3 desiredPosition = currentTarget.position + offset;
            // The camera covers 20% of the remaining gap per step, so a gap of 10 units shrinks to
            // 8.
            Vector3 smoothPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);

            transform.position = smoothPosition;

            transform.LookAt(currentTarget);
        }
    }


    public void SetTarget(Transform target, int time)
    {
        StartCoroutine(SetCamera(target, time));
    }

    private IEnumerator SetCamera(Transform target, int time)
    {
        currentTarget = target;

        // Each call runs its own timer, so an earlier call can restore the player while a later
        // one is still waiting.
        yield return new WaitForSeconds(time);

        currentTarget = player;
    }
}
