/*
 * Waits in a coroutine until the "video" placement is ready, polling every half second, then shows
 * it; isShow stops repeated ShowAd calls from starting a second wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class Ads : MonoBehaviour {

	private static Ads instance;
	bool isShow;
	public static Ads Instance{get{return instance;}}
	private void Awake()
	{
		instance = this;
	}
	public void ShowAd()
	{
		if(!isShow)
			StartCoroutine(ShowAdC());
	}
	IEnumerator ShowAdC()
	{
		isShow = true;
		yield return null;
		while(!Advertisement.IsReady("video"))
		{
			yield return new WaitForSeconds(.5f);
		}
		Advertisement.Show("video");
		isShow = false;
	}
	

}
