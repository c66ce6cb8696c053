using UnityEngine;

[System.Serializable]
public class engineSound : MonoBehaviour {
	
	public Bus_Script bus;

	// Update is called once per frame
	void Update () {
		// Pitch runs from 1 at idle to 2 at max RPM. The clamp covers RPM above the maximum.
		audio.pitch = Mathf.Abs(bus.EngineRPM / bus.MaxEngineRPM) + 1f;
		
		if(audio.pitch > 2f){
			audio.pitch = 2f;
		}
	}
}
