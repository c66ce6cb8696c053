/*
 * Sets the playback speed of the UpDownAnimation clip once at startup.
 */
using UnityEngine;

[System.Serializable]
public class setAnimationSpeed : MonoBehaviour {

	public float speed = 0.5f;

	void Start () {
		animation["UpDownAnimation"].speed = speed;
	}
		
}
