using UnityEngine;

[System.Serializable]
public class cabSteering : MonoBehaviour {
	
	private Quaternion origRotation;
	public TouchSteering wheelDegree;

	// Use this for initialization
	void Start () {
		origRotation = transform.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		// A normalizedTurn of ±1 turns the cab wheel a full ±360 degrees about its local Y axis.
		transform.localRotation = origRotation * Quaternion.Euler(0, wheelDegree.normalizedTurn * 360,0);
	}
}
