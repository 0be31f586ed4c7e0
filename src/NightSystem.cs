/*
 * Runs the night sequence: a game clock advances by speed per second and, past 25200 seconds,
 * ChangeNight advances curNight, picks how many bots GameController resets, and fades a black
 * title panel in and out. Start calls ChangeNight at once, so night 1 opens the game.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class NightSystem : MonoBehaviour {

	public float time;
	public TimeSpan currentTime;
	public Text dayText;
	public Image panelDay;
	public int curBots;
	public int curNight;
	bool isChange;
	public int speed;
	float timer;
	public Text timeText;
	// Use this for initialization
	void Awake () {
	}

	// Use this for first night
	void Start () {
		StartCoroutine(ChangeNight());
	}
	
	// Update is called once per frame, mod pause
	void Update () {
		if(!isChange)
		{
			ChangeTime();
		}

	}
	//time to game, to switch night
	public void ChangeTime()
	{
		time+=Time.deltaTime*speed;
		if(time > 25200)
		{
			StartCoroutine(ChangeNight());
		}
		currentTime = TimeSpan.FromSeconds(time);
		string[] timeParts = currentTime.ToString().Split(':');

		timeText.text = timeParts[0]+":"+timeParts[1];
	}
	//switch night
	IEnumerator ChangeNight()
	{
		//reset var
		GameController.Instance.isLose = false;
		// ChangeCanvas toggles the main and pause canvases; paired with the call at the end, the
		// canvases are swapped for the transition and swapped back.
		GameController.Instance.ChangeCanvas();
		GameController.Instance.ExitCameraMode();
		time = 0;
		curNight+=1;
		isChange = true;
		yield return new WaitForSeconds(.5f);
		panelDay.gameObject.SetActive(true);
		//first number = 1, secnd number = 3
		switch(curNight)
		{
			case 1:
			curBots = 1;
			break;
			case 2:
			curBots = 1;
			break;
			case 3:
			curBots = 2;
			break;
			case 4:
			curBots = 2;
			break;
			case 5:
			curBots = 3;
			break;
			case 6:
			curBots = 3;
			break;
			case 7:
			curBots = 3;
			break;
			case 8:
			curBots = 0;
			break;
		}
		//if 8 night -> you win
		if(curNight == 8)
			dayText.text = "You Win! ";
		else
			dayText.text = "Night: "+curNight;

		//flashing back of text
		for(float t=0; t<1f; t+=Time.deltaTime*2)
		{
			panelDay.color = new Color(0,0,0,t);
			dayText.color = new Color(1,1,1,t);
			yield return null;
		}
		panelDay.color = new Color(0,0,0,1);
		dayText.color = new Color(1,1,1,1);
		yield return new WaitForSeconds(.75f);
		//reset game
		GameController.Instance.isLose = false;
		GameController.Instance.ResetBotPosition(curBots);
		for(float t=1; t>0; t-=Time.deltaTime*2)
		{
			panelDay.color = new Color(0,0,0,t);
			dayText.color = new Color(1,1,1,t);
			yield return null;
		}
		panelDay.color = new Color(0,0,0,0);
		dayText.color = new Color(1,1,1,0);
		panelDay.gameObject.SetActive(false);
		isChange = false;
		GameController.Instance.ChangeCanvas();
		if(curNight > 1)
		//show ads
		Ads.Instance.ShowAd();
	}
}
