/*
 * Advances a game clock by speed seconds per real second and shows it as hours and minutes; past
 * 25200 seconds it resets and fades a white panel showing curNight in and out while the clock is
 * held.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DayNightCycle : MonoBehaviour {

	public float time;
	public TimeSpan currentTime;
	public Text dayText;
	public Image panelDay;
	public int curNight;
	bool isChange;
	public int speed;
	float timer;
	public Text timeText;
	// Use this for initialization
	void Awake () {
	}

	void Start () {
		curNight = 1;
	}
	
	// Update is called once per frame, mod pause
	void Update () {
		if(!isChange)
		{
			ChangeTime();
		}

	}
	public void ChangeTime()
	{
		time+=Time.deltaTime*speed;
		// 25200 seconds is 07:00:00 as a TimeSpan; ChangeNight zeroes time before its first yield,
		// so it is started only once.
		if(time > 25200)
		{
			StartCoroutine(ChangeNight());
		}
		currentTime = TimeSpan.FromSeconds(time);
		// TimeSpan formats as hh:mm:ss, so 3723 seconds gives "01:02:03" and the text shows
		// "01:02".
		string[] timeParts = currentTime.ToString().Split(':');

		timeText.text = timeParts[0]+":"+timeParts[1];
	}
	IEnumerator ChangeNight()
	{
		time = 0;
		isChange = true;
		yield return new WaitForSeconds(2f);
		panelDay.gameObject.SetActive(true);
		dayText.text = ""+curNight;
		for(float t=0; t<1f; t+=Time.deltaTime*2)
		{
			panelDay.color = new Color(1,1,1,t);
			dayText.color = new Color(1,1,1,t);
			yield return null;
		}
		panelDay.color = new Color(1,1,1,1);
		dayText.color = new Color(1,1,1,1);
		yield return new WaitForSeconds(2f);
		for(float t=1; t>0; t-=Time.deltaTime*2)
		{
			panelDay.color = new Color(1,1,1,t);
			dayText.color = new Color(1,1,1,t);
			yield return null;
		}
		panelDay.color = new Color(1,1,1,0);
		dayText.color = new Color(1,1,1,0);
		panelDay.gameObject.SetActive(false);
		isChange = false;
	}
}
