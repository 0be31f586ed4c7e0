/*
 * Plays snds[i] and then waits delay[i] seconds, in turn; the length of delay sets the count, so
 * snds needs at least that many clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScarySound : MonoBehaviour {

	//crazy sounds in game
	public AudioClip[] snds;
	public float[] delay;
	private AudioSource src;
	// Use this for initialization
	IEnumerator Start () 
	{
		src = GetComponent<AudioSource>();
		yield return null;
		for(int i=0; i<delay.Length; i++)
		{
			src.clip = snds[i];
			src.Play();
			yield return new WaitForSeconds(delay[i]);
		}
	}
}
