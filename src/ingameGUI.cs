/*
 * Holds the hittedSomething and pauze flags that the status line reports.
 */
using UnityEngine;

[System.Serializable]
public class ingameGUI : MonoBehaviour {

	public bool hittedSomething;
	public bool pauze;
}
