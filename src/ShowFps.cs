/*
 * Shows frame timing, in milliseconds per frame and frames per second, in a hidden GUIText object.
 * The object is created on the first refresh and destroyed when the component is disabled, and the
 * component also runs in the editor.
 */
using System;
using UnityEngine;

[Serializable]
[ExecuteInEditMode]
public class ShowFps : MonoBehaviour
{
    private GUIText gui;
    private float updateInterval;
    private double lastInterval;
    private int frames;

    public ShowFps()
    {
        updateInterval = 1f;
    }

    private void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

    private void OnDisable()
    {
        if (gui)
        {
            DestroyImmediate(gui.gameObject);
        }
    }

    private void Update()
    {
        frames++;
        float realtimeSinceStartup = Time.realtimeSinceStartup;
        // Real time is used, so timeScale changes do not affect the reading, which refreshes about
        // once per second.
        if (realtimeSinceStartup <= (lastInterval + updateInterval))
        {
            return;
        }
        if (!gui)
        {
            GameObject go = new GameObject("FPS Display", new[] { typeof(GUIText) });
            // Hidden and never saved, so the display object does not appear in the hierarchy or
            // get written into the scene.
            go.hideFlags = HideFlags.HideAndDontSave;
            go.transform.position = new Vector3(0f, 0f, 0f);
            gui = go.guiText;
            gui.pixelOffset = new Vector2(5f, 55f);
        }
        // Example: 62 frames over 1.02 s gives 60.78 FPS and 16.5 ms; the floor on the next line
        // keeps a zero rate from dividing by zero.
        float framesPerSecond = (float)(frames / (realtimeSinceStartup - lastInterval));
        float msPerFrame = 1000f / Mathf.Max(framesPerSecond, 0.00001f);
        gui.text = msPerFrame.ToString("f1") + "ms " + framesPerSecond.ToString("f2") + "FPS";
        frames = 0;
        lastInterval = realtimeSinceStartup;
    }
}
