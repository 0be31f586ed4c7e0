using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour {

	NavMeshAgent agent;
	Transform target;
	public PointsScript point;
	Camera mainCam;
	public int curBot;
	bool canMove;
	// Use this for initialization
	void Start () {
		mainCam = GameController.Instance.mainCamera.GetComponent<Camera>();
		agent = GetComponent<NavMeshAgent>();
		point = PointsScript.Instance;
		ResetPath();
	}
	public void ResetPath()
	{   //reset target
		// Picks one of the first three points; points[3] is the follow-up target after any Point
		// trigger.
		target = point.points[Random.Range(0,3)];
		agent.SetDestination(target.position);
	}
	// Update is called once per frame
	void Update () {
		// The visibility check runs on every other frame only.
		if (Time.frameCount%2 == 0) 
		{
			canMove = CheckMove();
			if(!canMove)
			{   //bot can not move -> lookAt cam
				Vector3 pos = new Vector3(mainCam.transform.position.x,transform.position.y,mainCam.transform.position.z);
				transform.LookAt(pos);
				agent.isStopped = true;
			}
			else
				agent.isStopped = false;
		}

	}
	bool CheckMove()
	{	//if RayCast hit cam or not
		RaycastHit hit;
		Ray ray = new Ray(mainCam.transform.position,gameObject.transform.position - mainCam.transform.position);
		// A bot is frozen while the ray from the main camera, up to 20 units, hits an Enemy
		// collider first.
		if(Physics.Raycast(ray,out hit,20))
		{
			Debug.DrawLine(ray.origin,hit.point,Color.red,.2f);//draw rayCast red if hit
			if(hit.collider.tag == "Enemy")
			{
				return false;
			}
		}
		return true;
	}
	void OnTriggerEnter(Collider other)
	{	
		//bot cross the point -> other path
		if(other.tag == "Point")
		{
			agent.SetDestination(point.points[3].position);
		}
		else if(other.tag == "Room")
		{	//bot find cam and lose to game
			// Reaching the room loses the game with this bot's scream, then hides the bot.
			GameController.Instance.Lose(curBot);
			gameObject.SetActive(false);
		}

	}
}
