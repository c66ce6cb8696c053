/*
 * Keeps a wheel mesh aligned with its WheelCollider's rotation and steer angle and spins it from
 * the collider's rpm; colliders named Fr or Rr get a 180 degree roll.
 */
using UnityEngine;

[System.Serializable]
public class trailerWheelAlignment : MonoBehaviour {

	public WheelCollider CorrespondingCollider;
	public GameObject SlipPrefab;
	
	private float RotationValue;
	private int wheelRotation;

	void Start () {		
		if(CorrespondingCollider.name == "Fr" || CorrespondingCollider.name == "Rr")
			wheelRotation = 180;
		else
			wheelRotation = 0;
	}

	// Update is called once per frame
	void Update () {
		transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, wheelRotation);
		// Multiplying rpm by 6 converts it to degrees per second (360 / 60), so 100 rpm adds 600
		// degrees each second.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
	}
}
