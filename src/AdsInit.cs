/*
 * Keeps this object across scene loads and retries Advertisement.Initialize every half second
 * until the SDK reports it is initialized.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
public class AdsInit : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
		DontDestroyOnLoad(gameObject);
		while(!Advertisement.isInitialized)
		{
			Advertisement.Initialize("YOUR_GAME_ID");
			yield return new WaitForSeconds(.5f);
		}
		
	}
	
}
