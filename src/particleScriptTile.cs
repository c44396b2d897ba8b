/*
 * Disables this tile particle object one second after every activation, so it ends inactive again.
 */
using UnityEngine;


public class particleScriptTile : MonoBehaviour {
	public particleScriptTile(){
	}
	// Use this for initialization
	private void OnEnable () {
		Invoke("StoreToQ",1f);
	}

	private void StoreToQ(){
		gameObject.SetActive(false);
	}
}
