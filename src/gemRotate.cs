using UnityEngine;

public class gemRotate : MonoBehaviour {
	private float angle;
	private float speed = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns 1 degree per frame, so spin speed depends on the frame rate.
		angle = (angle + speed) % 360;
		transform.localRotation = Quaternion.Euler(new Vector3(0f,angle,0f));
	}
}
