using UnityEngine;

public class MainCamMove : MonoBehaviour {

	//modeling cam in camMode
	Vector3 pos;
	float size = 1;
	float speed = 0.5f;
	// Use this for initialization
	void Start () 
	{
		pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Circles the start position with radius 1 in the camera's own right/up plane.
		transform.position = pos + transform.right * Mathf.Sin(Time.time*speed)*size + transform.up*Mathf.Cos(Time.time*speed)*size;
	}
}
