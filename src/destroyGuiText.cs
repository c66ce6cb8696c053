/*
 * Shows a seconds countdown in this object's GUIText every frame, then destroys the parent object
 * after destroySeconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class destroyGuiText : MonoBehaviour {

	public int destroySeconds;

	// Use this for initialization
	IEnumerator Start () {
		yield return new WaitForSeconds(destroySeconds);
		Destroy(transform.parent.gameObject);
	}

	void Update(){
		((GUIText)gameObject.GetComponent(typeof(GUIText))).text = " (" + Mathf.Round((destroySeconds - Time.timeSinceLevelLoad)) + ")";
	}
}
