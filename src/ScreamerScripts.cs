using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScreamerScripts : MonoBehaviour {

	//prefabs bots screamer
	public GameObject[] prefab;
	GameObject curPrefab;
	float offset;
	public void GetOut(int i)
	{
		switch(i)
		{	//more far curve more close
			case 0:
			offset = -.42f;
			break;
			case 1:
			offset = -.42f;
			break;
			case 2:
			offset = -.42f;
			break;
		}
		// i must index prefab; bots 0 to 2 each need a matching prefab.
		curPrefab = prefab[i];
		curPrefab.SetActive(true);
		StartCoroutine(GetOutFromTable());
	}
	IEnumerator GetOutFromTable()
	{
		// Raises the prefab from y = -3 to offset at 7 units per second, about 0.37 seconds.
		for(float f=-3f; f<=offset; f+=Time.deltaTime*7)
		{		//modeling effect of get outing from table
			curPrefab.transform.localPosition = new Vector3(curPrefab.transform.localPosition.x,f,curPrefab.transform.localPosition.z);
			yield return null;
		}

	}
}
