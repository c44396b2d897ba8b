using UnityEngine;

public class cameraScript : MonoBehaviour {
	// Use this for initialization

	public Transform target;
	private Vector3 oldPosition;

	void Start () {
		setup();
	}


	public void setup() {
		//If Target (Player) is null then assign Player.
		if (target == null) {
			// Needs an object named "Sphere" in the scene, or this throws.
			target = GameObject.Find("Sphere").transform;
		}
		oldPosition = target.position;  //character current position.
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	// Update Late Frame.
	void LateUpdate() {
		if (target != null) {
			Vector3 position = target.position;	//get Player current position.

			//Change in Position = oldPosition(from last frame) - newPosition(Now Current Position).
			Vector3 move = oldPosition - position; 
			// Follows only horizontal movement; the camera height never changes.
			move.y = 0;
			transform.position = transform.position - move; //Won't change position of Y axis.

			// Stores this frame's position so the next frame moves by the difference only.
			oldPosition = position;
		}
	}
}
