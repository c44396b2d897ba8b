/*
 * Turns the gem particle off one second after each time it is enabled.
 */
using UnityEngine;


public class particleScriptGem : MonoBehaviour {
	public particleScriptGem(){
	}
	// Use this for initialization
	private void OnEnable () {
		Invoke("StoreToQ",1f);
	}

	private void StoreToQ(){
		gameObject.SetActive(false);
	}
}
