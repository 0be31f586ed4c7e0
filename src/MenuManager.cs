/*
 * Button handlers that load the Game scene and show a loading text object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class MenuManager : MonoBehaviour {
	public GameObject txtLoading;
	public void LoadGame()
	{
		SceneManager.LoadScene("Game");
	}
	public void ShowText()
	{
		txtLoading.SetActive(true);
	}
}
