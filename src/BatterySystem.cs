/*
 * Runs a battery timer that drains one unit per second while camera mode is on and refills two per
 * second otherwise, shown on imgBattery. At zero it stops and calls GameController.Lose. At half
 * charge or less, it makes the point lights flicker every five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BatterySystem : MonoBehaviour {

	public Image imgBattery;
	float timer;
	float maxTimer;
	public bool isCameraMode;
	bool isDeath;
	float timerFlashing;
	public Light[] pointLights;

	private static BatterySystem instance;

	public static BatterySystem Instance{get{return instance;}}
	void Awake()
	{
		instance = this;
	}
	void Start()
	{
		maxTimer = 300;
		timer = maxTimer;
	}

	void Update () {
		if(!isDeath)
		{
			if(isCameraMode)
				Discharge();
			else
				Charge();
		}
		Flashing();
	}
	//flashing battery time is low
	void Flashing()
	{
		if(timer <= maxTimer/2)
		{
			if(timerFlashing <= 0)
			{
				timerFlashing = 5;
				AllFlash();
			}
			else
				timerFlashing-=Time.deltaTime;
		}
	}
	//charge the battery
	void Charge()
	{
		if(timer <= maxTimer)
		{
			timer += Time.deltaTime*2;
			// The fill image is refreshed only on every 60th frame, so it can lag the timer
			// slightly.
			if(Time.frameCount%60 == 0)
				imgBattery.fillAmount = timer/maxTimer;
		}
	}
	//discharge the battery
	void Discharge()
	{
		timer -= Time.deltaTime;
		if(Time.frameCount%60 == 0)
			imgBattery.fillAmount = timer/maxTimer;
		if(timer <= 0)
		{
			//lose then battery is dead
			isDeath = true;
			// Random.Range with ints excludes the max, so this passes bot 0 or 1.
			GameController.Instance.Lose(Random.Range(0,2));
		}
	}
	void AllFlash()
	{
		foreach (Light l in pointLights) 
		{
			//flashing if random > 1
			if(Random.Range(0,10) > 1)
				StartCoroutine(FlashC(l));
		}
	}
	IEnumerator FlashC(Light l)
	{
		//flashing num
		int flashes = Random.Range(1,Random.Range(1,4));
		yield return null;
		for(int t=0; t<=flashes; t++)
		{
			float intense = l.intensity;
			float speed = Random.Range(3f,15f);
			//turn off light
			for(float i=1; i>0; i-=Time.deltaTime*speed*2)
			{
				l.intensity = intense*i;
				yield return null;
			}
			l.intensity = 0;
			yield return new WaitForSeconds(0.15f);
			//turn on light
			for(float i=0; i<1; i+=Time.deltaTime*speed*2)
			{
				l.intensity = intense*i;
				yield return null;
			}
			l.intensity = intense;
		}
	}
}
