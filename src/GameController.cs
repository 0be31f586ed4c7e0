using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour {

	//cam transforms
	public Transform[] cameraPoints;
	//main cam obj
	public Transform mainCamera;
	//main canvas game
	public Canvas mainCanvas;
	//pause canvas
	public Canvas pauseCanvas;
	//panel of pause
	public GameObject panelPause;
	//audio in lose
	public AudioSource audioScare;
	//modeling eulerAngles cam mode
	public Vector3 firstpoint, secondpoint;
	public float xAngle, yAngle;
	//temp value
	public float xAngTemp, yAngTemp;
	//bot transforms
	public Transform[] bots;
	//start position
	public Transform[] startPoints;
	public GameObject btnTap,panelCameraMode, deathPanel;
	bool camMode;
	public ScreamerScripts scream;
	public bool isLose;
	int lastPoint;

	private static GameController instance;
	public static GameController Instance{get{return instance;}}
	private void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () {
		xAngle = 180;
		lastPoint = 0;
	}
	// Update is called once per frame
	void Update()
	{   //modeling touch
		if(!camMode && Input.touchCount > 0)
		{   //fixed first start point
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				firstpoint = Input.GetTouch(0).position;
				xAngTemp = xAngle;
				yAngTemp = yAngle;
			}   //use this to controll cam camMode
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				secondpoint = Input.GetTouch(0).position;
                // A full screen-width drag turns 180 degrees horizontally; full height turns 90
                // vertically.
                xAngle = xAngTemp + (secondpoint.x - firstpoint.x)*180/Screen.width;
                yAngle = yAngTemp - (secondpoint.y - firstpoint.y)*90/Screen.height;

				// Clamped to about 151..204 yaw and -9..9 pitch, slightly inside the tested
				// bounds.
				if(xAngle < 150)
				{
					xAngle = 151;
				}
				else if(xAngle > 205)
				{
					xAngle = 204;
				}
				if(yAngle < -10)
				{
					yAngle = -9;
				}
				else if(yAngle > 10)
				{
					yAngle = 9;
				}

				// cameraPoints[8] is the player's own view; only it is turned by touch.
				cameraPoints[8].transform.rotation = Quaternion.Euler(yAngle,xAngle,0);
    		}
		}
	}
	//switch on cameraMode
	public void CameraMode()
	{
		panelCameraMode.SetActive(true);
		btnTap.SetActive(false);
		BatterySystem.Instance.isCameraMode = true;
		camMode = true;
		SetPositionCamera();
	}
	public void SwitchCamera(int i)
	{
		lastPoint = i;
		SetPositionCamera();
	}
	//switch off cameraMode
	public void ExitCameraMode()
	{
		BatterySystem.Instance.isCameraMode = false;
		camMode = false;
		// Stop the swing of the camera being left before the main camera returns to point 8.
		cameraPoints[lastPoint].gameObject.GetComponent<CamRotation>().isActive = false;
		btnTap.SetActive(true);
		panelCameraMode.SetActive(false);
		mainCamera.SetParent(cameraPoints[8]);
		mainCamera.localPosition = Vector3.zero;
		mainCamera.localRotation = Quaternion.Euler(Vector3.zero);
	}
	//setting the position after camMode
	void SetPositionCamera()
	{
		// SwitchCamera does not turn off the previous camera's swing; only the new one is
		// activated.
		cameraPoints[lastPoint].gameObject.GetComponent<CamRotation>().isActive = true;
		mainCamera.SetParent(cameraPoints[lastPoint]);
		mainCamera.localPosition = Vector3.zero;
		if(lastPoint != 8)
		{
			// Security cameras look 16 degrees down; point 8 keeps its own rotation.
			mainCamera.localRotation = Quaternion.Euler(Vector3.right*16);
		}
	}
	public void Lose(int curBot)
	{
		// isLose lets only one lose sequence run; NightSystem clears it to cancel a pending scare.
		if(!isLose)
			StartCoroutine(LoseActive(curBot));
	}
	//method restart game
	public void RestartScene()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("Game");
	}
	//method exit to menu
	public void ExitGame()
	{
		Time.timeScale = 1;
		SceneManager.LoadScene("Menu");
	}
	//on pause
	public void PauseOn()
	{
		Time.timeScale = 0;
		ChangeCanvas();
		panelPause.SetActive(true);
	}
	//off pause
	public void PauseOff()
	{
		Time.timeScale = 1;
		ChangeCanvas();
		panelPause.SetActive(false);
	}
	//reset bots
	public void ResetBotPosition (int botCount) {
		// Enables and places the first botCount bots; the rest keep their current state.
		for (int i = 0; i < botCount; i++) {
			bots[i].gameObject.SetActive(true);
			bots[i].position = startPoints[i].position;
		}

	}
	//change main and pause canvas
	public void ChangeCanvas()
	{
		// Toggles between the two canvases, so calls must stay paired or they swap the wrong way.
		if(mainCanvas.enabled)
		{
			mainCanvas.enabled = false;
			pauseCanvas.enabled = true;
		}
		else
		{
			mainCanvas.enabled = true;
			pauseCanvas.enabled = false;
		}

	}
	IEnumerator LoseActive(int cur)
	{
		isLose = true;
		//delay while scream
		float delay = Random.Range(5,20);
		yield return new WaitForSeconds(delay);
		// Checked again because a night change during the delay resets isLose and skips the scare.
		if(isLose)
		{
			audioScare.Play();
			ExitCameraMode();
			mainCamera.SendMessage("Noise",2f);
			// camMode is set to true so touch look stays off while dead.
			camMode = true;
			scream.GetOut(cur);
			mainCanvas.enabled = false;
			pauseCanvas.enabled = true;
			yield return new WaitForSeconds(2.5f);
			deathPanel.SetActive(true);
			yield return new WaitForSeconds(2f);
			//show ads
			Ads.Instance.ShowAd();
		}
	}
}
