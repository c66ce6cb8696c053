/*
 * Sizes the gas, brake and transmission GUI textures as fractions of the screen when the scene
 * starts, and right-aligns them. It also draws a pause button that toggles Time.timeScale between
 * 0 and 1 and sets the linked ingameGUI's pauze flag to match.
 */
using System;
using UnityEngine;

[Serializable]
public class positioningGUI : MonoBehaviour
{
	public GUITexture gasPedal;
	public GUITexture brakePedal;
	public GUITexture transmissionControl;
	public GUIStyle guiSkin;
	public Texture2D pauseBtn;
	public Texture2D pauseTex;
	public Texture2D conBtn;
	public ingameGUI ingame;

	public virtual void Start()
	{
		var pixelInset = gasPedal.pixelInset;
		pixelInset.width = Screen.width * 0.089f;
		pixelInset.height = Screen.height * 0.28f;
		gasPedal.pixelInset = pixelInset;
		pixelInset = brakePedal.pixelInset;
		pixelInset.width = Screen.width * 0.092f;
		pixelInset.height = Screen.height * 0.19f;
		brakePedal.pixelInset = pixelInset;
		pixelInset = transmissionControl.pixelInset;
		pixelInset.width = Screen.width * 0.084f;
		pixelInset.height = Screen.height * 0.27f;
		transmissionControl.pixelInset = pixelInset;
		// Screen x is the screen width minus the inset width, which right-aligns the pedal; y sits
		// 10 pixels up.
		gasPedal.transform.position = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width - gasPedal.pixelInset.width, 10f, 0f));
		// Subtracting both widths places the brake directly left of the gas pedal.
		brakePedal.transform.position = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width - gasPedal.pixelInset.width - brakePedal.pixelInset.width, 10f, 0f));
		transmissionControl.transform.position = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width - transmissionControl.pixelInset.width, Screen.height / 2, 0f));
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(10f, 10f, 61f, 60f), pauseBtn, guiSkin))
		{
			// Any time scale other than exactly 1 counts as paused, so pressing the button
			// resumes.
			if (Time.timeScale == 1)
			{
				pauseBtn = conBtn;
				Time.timeScale = 0f;
				ingame.pauze = true;
			}
			else
			{
				// On resume, the pause icon comes back and the midPoint object's audio source is
				// unmuted.
				pauseBtn = pauseTex;
				Time.timeScale = 1f;
				ingame.pauze = false;
				((AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource))).mute = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
