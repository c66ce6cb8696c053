/*
 * Touch-drag orbit camera that turns yaw and pitch and places the camera distance units behind
 * target along that rotation. A moving touch counts only while the joystick is centered and the
 * touch is not over the gas, brake or transmission textures or the steering wheel. Start derives
 * the initial angles from the transform. Every frame, distance creeps toward min when pitch is 60
 * or below, and toward max when it is above.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Mouse Orbit")]
public class cameraRotation : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float xSpeed;
    public float ySpeed;
    public int yMinLimit;
    public int yMaxLimit;
    private float x;
    private float y;
    public int min;
    public int max;
    public int xsign;
    public GUITexture gasPedal;
    public GUITexture brakePedal;
    public GUITexture transmissionControl;
    public TouchSteering steeringWheel;
    public bool hitGUI;
    public Vector2 touchPosition;

    public cameraRotation()
    {
        distance = 6f;
        xSpeed = 20f;
        ySpeed = 20f;
        yMinLimit = 30;
        yMaxLimit = 90;
        min = 6;
        max = 8;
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
        // Up vectors pointing apart mean the camera has flipped over, so xsign inverts horizontal
        // drag to keep the turn following the finger.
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
            // guiHit reads this field, so it has to be set before the check below.
            touchPosition = touch.position;
            if ((touch.phase == TouchPhase.Moved) && !guiHit())
            {
                Vector2 touchDelta = FixedTouchDelta(touch);
                x += (xsign * touchDelta.x) * xSpeed * 0.02f;
                // Dragging up lowers pitch; example: a 5-pixel upward move at ySpeed 20 subtracts
                // 2 degrees before clamping to 30..90 by default.
                y -= (touchDelta.y * ySpeed) * 0.02f;
                y = Mathf.Clamp(y, yMinLimit, yMaxLimit);
                var rotation = Quaternion.Euler(y, x, 0f);
                Vector3 position = (rotation * new Vector3(0f, 0f, -distance)) + target.position;
                transform.rotation = rotation;
                transform.position = position;
            }
        }
        // Example: at pitch 45, distance drops by 0.1 per frame until it reaches min, 6 by
        // default, and then stays there.
        if (y <= 60)
        {
            distance -= 0.1f;
        }
        else
        {
            distance += 0.1f;
        }
        distance = Mathf.Clamp(distance, min, max);
    }

    public Vector2 FixedTouchDelta(Touch aTouch)
    {
        // Converts the touch delta from the touch's own sampling interval to this frame's length.
        // A degenerate ratio, such as one from a zero touch interval, uses 1 and keeps the raw
        // delta.
        float timeRatio = Time.deltaTime / aTouch.deltaTime;
        if ((timeRatio == 0f) || float.IsNaN(timeRatio) || float.IsInfinity(timeRatio))
        {
            timeRatio = 1f;
        }
        return aTouch.deltaPosition * timeRatio;
    }

    public bool checkJoystick()
    {
        return Game.joystickX < 0 || Game.joystickX > 0 || Game.joystickY < 0 || !(Game.joystickY <= 0);
    }

    public bool guiHit()
    {
        // Evaluation stops at the first hit, so the joystick is checked before any of the
        // on-screen controls.
        return checkJoystick() || gasPedal.HitTest(touchPosition) || brakePedal.HitTest(touchPosition) || transmissionControl.HitTest(touchPosition) || steeringWheel.checkTouch(touchPosition);
    }
}
