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
		var num = Screen.width * 0.089f;
		var pixelInset = gasPedal.pixelInset;
		float width;
		pixelInset.width = width = num;
		Rect rect;
		gasPedal.pixelInset = rect = pixelInset;
		var num2 = Screen.height * 0.28f;
		var pixelInset2 = gasPedal.pixelInset;
		float height;
		pixelInset2.height = height = num2;
		Rect rect2;
		gasPedal.pixelInset = rect2 = pixelInset2;
		var num3 = Screen.width * 0.092f;
		var pixelInset3 = brakePedal.pixelInset;
		float width2;
		pixelInset3.width = width2 = num3;
		Rect rect3;
		brakePedal.pixelInset = rect3 = pixelInset3;
		var num4 = Screen.height * 0.19f;
		var pixelInset4 = brakePedal.pixelInset;
		float height2;
		pixelInset4.height = height2 = num4;
		Rect rect4;
		brakePedal.pixelInset = rect4 = pixelInset4;
		var num5 = Screen.width * 0.084f;
		var pixelInset5 = transmissionControl.pixelInset;
		float width3;
		pixelInset5.width = width3 = num5;
		Rect rect5;
		transmissionControl.pixelInset = rect5 = pixelInset5;
		var num6 = Screen.height * 0.27f;
		var pixelInset6 = transmissionControl.pixelInset;
		float height3;
		pixelInset6.height = height3 = num6;
		Rect rect6;
		transmissionControl.pixelInset = rect6 = pixelInset6;
		var transform = gasPedal.transform;
		transform.position = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width - gasPedal.pixelInset.width, 10f, 0f));
		var transform2 = brakePedal.transform;
		transform2.position = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width - gasPedal.pixelInset.width - brakePedal.pixelInset.width, 10f, 0f));
		var transform3 = transmissionControl.transform;
		transform3.position = Camera.main.ScreenToViewportPoint(new Vector3(Screen.width - transmissionControl.pixelInset.width, Screen.height / 2, 0f));
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(10f, 10f, 61f, 60f), pauseBtn, guiSkin))
		{
			if (Time.timeScale == 1)
			{
				pauseBtn = conBtn;
				Time.timeScale = 0f;
				ingame.pauze = true;
			}
			else
			{
				pauseBtn = pauseTex;
				Time.timeScale = 1f;
				ingame.pauze = false;
				var component = (AudioSource)GameObject.Find("midPoint").GetComponent(typeof(AudioSource));
				component.mute = false;
			}
		}
	}

	public virtual void Main()
	{
	}
}
