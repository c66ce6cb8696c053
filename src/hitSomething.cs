using UnityEngine;

[System.Serializable]
public class hitSomething : MonoBehaviour {

	//The GameObject ScriptBus
	public ingameGUI ingame;

	// detect if the bus hit something and set the flag
	public void OnCollisionEnter (Collision collision) {
		// Objects tagged noHit never set the flag; any other collision does.
		if (collision.gameObject.tag == "noHit")
			return;
		ingame.hittedSomething = true;
	} 
}
