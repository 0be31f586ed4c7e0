using UnityEngine;
public class PointsScript : MonoBehaviour {
	
	//bot pathAI target, path
	public Transform[] points;
	private static PointsScript instance;
	//bot take the path
	public static PointsScript Instance{get{return instance;}}
	void Awake()
	{
		// Last PointsScript to wake becomes the shared instance used by all bots.
		instance = this;
	}
}
