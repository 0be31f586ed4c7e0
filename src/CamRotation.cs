using UnityEngine;

public class CamRotation : MonoBehaviour {

	//modeling eulerAngles cam mode
	float timer;
	public float offset;
	public bool isActive;
	float phase;
	// Use this for initialization
	void Start()
	{
		phase = Random.Range(0f,100f);
	}
	// Update is called once per frame
	void Update () {
		if(isActive)
		{
			timer = Time.time*.4f;
			// Swings about 17 degrees either side of offset, from each camera's own random phase.
			transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x,17 * Mathf.Sin(timer+phase)+offset,transform.rotation.eulerAngles.z));
		}
	}
}
