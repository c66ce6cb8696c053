/*
 * Holds the engine value and its top that the level sets: 1500 of 3000.
 */
using UnityEngine;

[System.Serializable]
public class Bus_Script : MonoBehaviour {

	public float EngineRPM;
	public float MaxEngineRPM;
}
