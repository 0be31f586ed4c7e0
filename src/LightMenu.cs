/*
 * Every two to five seconds gives each light a 40% chance to flicker: a fade to dark, a 0.075
 * second gap and a fade back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class LightMenu : MonoBehaviour {
	
	public Light[] lights;
	Light sun;
	float timer;
	// Use this for initialization
	void Start () 
	{
		timer = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timer <= 0)
		{
			timer = Random.Range(2f,5f);
			AllFlash();
		}
		else
			timer-=Time.deltaTime;
	}
	void AllFlash()
	{
        foreach (Light l in lights)
        {
			if(Random.Range(0,10) > 5)
				StartCoroutine(FlashC(l));
		}
	}
	IEnumerator FlashC(Light l)
	{   //modeling light
	    // The nested ranges always end in Random.Range(1,1) or Random.Range(1,2), both 1, so the
	    // loop runs two cycles.
	    int flashes = Random.Range(1,Random.Range(1,Random.Range(1, 4)));
        yield return null;
		for(int t=0; t<=flashes; t++)
		{
            float intense = l.intensity;
            float speed = Random.Range(5f, 15f);
			// At speed 10 the fade steps 20 per second, so it takes about 0.05 seconds.
			for(float i=1; i>0; i-=Time.deltaTime*speed*2)
			{
                l.intensity = intense * i;
				yield return null;

			}
            l.intensity = 0;
			yield return new WaitForSeconds(0.075f);
			for(float i=0; i<1; i+=Time.deltaTime*speed*2)
			{
                l.intensity = intense * i;
				yield return null;

			}
			l.intensity = intense;
		}
	}
}
