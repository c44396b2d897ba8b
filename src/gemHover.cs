using UnityEngine;

public class gemHover : MonoBehaviour {
	private float startY;
	private float speed = 2.0f;
		
	// Use this for initialization
	void Start () {
		startY = transform.position.y;
		
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 v3 = transform.position;
		// Bobs 0.1 units above and below the start height, one cycle about every 3.14 seconds.
		v3 = new Vector3(v3.x, startY + Mathf.Sin(Time.time * speed) * .1f, v3.z);
		transform.position = v3;

	}
}
