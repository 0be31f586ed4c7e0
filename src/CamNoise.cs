/*
 * Shakes the object within radius size of its saved position every frame for duration seconds,
 * then restores it; GameController sends Noise to the main camera on a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CamNoise : MonoBehaviour {

	public float size;
	//cur pos vector3
	public void Noise(float duration)
	{
		StartCoroutine(NoiseCor(duration));
	}
	IEnumerator NoiseCor(float duration)
	{
		Vector3 pos = transform.position;
		//noise for cam
		for(float f=0; f<=duration; f+=Time.deltaTime)
		{
			transform.position = pos + Random.insideUnitSphere*size;
			yield return null;
		}
		transform.position = pos;
	}
	
}
