/*
 * Orbits the camera around target with touch drags, without filtering out on-screen controls and
 * with a fixed distance. Start derives yaw and pitch from the transform's Euler angles and places
 * the camera. Update applies each moving touch, reversing horizontal drag while the camera is
 * upside down relative to the target.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class cameraRotationMain : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float xSpeed;
    public float ySpeed;
    public int yMinLimit;
    public int yMaxLimit;
    private float x;
    private float y;
    public int xsign;
    public Vector2 touchPosition;

    public cameraRotationMain()
    {
        distance = 6f;
        xSpeed = 20f;
        ySpeed = 20f;
        yMinLimit = 30;
        yMaxLimit = 90;
        xsign = 1;
    }

    private void Start()
    {
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        var rotation = Quaternion.Euler(y, x, 0f);
        Vector3 position = (rotation * new Vector3(0f, 0f, -distance)) + target.position;
        transform.rotation = rotation;
        transform.position = position;
    }

    private void Update()
    {
        Vector3 cameraUp = transform.TransformDirection(Vector3.up);
        Vector3 targetUp = target.transform.TransformDirection(Vector3.up);
        if (Vector3.Dot(cameraUp, targetUp) < 0f)
        {
            xsign = -1;
        }
        else
        {
            xsign = 1;
        }
        Touch[] touches = Input.touches;
        for (int i = 0; i < touches.Length; i++)
        {
            Touch touch = touches[i];
            touchPosition = touch.position;
            if (touch.phase == TouchPhase.Moved)
            {
                Vector2 touchDelta = FixedTouchDelta(touch);
                // Every moving touch in the frame is applied in turn, so two fingers moving
                // together add their deltas.
                x += (xsign * touchDelta.x) * xSpeed * 0.02f;
                y -= (touchDelta.y * ySpeed) * 0.02f;
                // Pitch is clamped to yMinLimit..yMaxLimit, 30..90 by default, while yaw is left
                // unbounded.
                y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
                var rotation = Quaternion.Euler(y, x, 0f);
                Vector3 position = (rotation * new Vector3(0f, 0f, -distance)) + target.position;
                transform.rotation = rotation;
                transform.position = position;
            }
        }
    }

    public Vector2 FixedTouchDelta(Touch aTouch)
    {
        // Example: a touch moving 6 pixels over 0.03 s in a 0.015 s frame contributes 3 pixels. A
        // zero, NaN or infinite ratio keeps the raw delta.
        float timeRatio = Time.deltaTime / aTouch.deltaTime;
        if ((timeRatio == 0f) || float.IsNaN(timeRatio) || float.IsInfinity(timeRatio))
        {
            timeRatio = 1f;
        }
        return aTouch.deltaPosition * timeRatio;
    }
}
