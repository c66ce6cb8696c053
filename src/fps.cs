/*
 * Averages the instantaneous frame rate over half-second windows and writes it to the attached
 * GUIText. Start disables the component when no GUIText is attached.
 */
using System;
using UnityEngine;

[Serializable]
public class fps : MonoBehaviour
{
    public float updateInterval;
    private float accum;
    private int frames;
    private float timeleft;

    public fps()
    {
        updateInterval = 0.5f;
    }

    private void Start()
    {
        if (!guiText)
        {
            print("FramesPerSecond needs a GUIText component!");
            enabled = false;
        }
        else
        {
            timeleft = updateInterval;
        }
    }

    private void Update()
    {
        timeleft -= Time.deltaTime;
        // Example: at timeScale 1 with 0.02 s frames, each frame adds 50; at timeScale 0, each
        // adds 0.
        accum += Time.timeScale / Time.deltaTime;
        frames++;
        if (timeleft > 0f)
        {
            return;
        }
        guiText.text = (accum / frames).ToString("f2");
        timeleft = updateInterval;
        accum = 0f;
        frames = 0;
    }
}
