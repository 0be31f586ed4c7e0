/*
 * Hands the given URL to Application.OpenURL to open it.
 */
using UnityEngine;

public class OpenLink : MonoBehaviour {

	public  void OpenUrlLink(string url)
	{	//open link
		Application.OpenURL(url);
	}
}
