/*
 * Handles main menu buttons. Each plays the attached AudioSource, then either opens an external
 * store page or shows the loading panel and loads the level selection scene asynchronously. It
 * also logs the screen to analytics on start and can grant 300 stored cash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;



public class Menu : MonoBehaviour {
	
	public GameObject loading;
	public Text LoadingText;
	public Text CashText;

	AsyncOperation asynLoading;
	AudioSource myAudio;
	void Start () {

		// An AudioSource is expected on this GameObject; without one, every PlayAudio call throws.
		myAudio = GetComponent<AudioSource> ();

        GoogleAnalyticsV4.instance.LogScreen("Main Menu");

    }
	public void PlayAudio()
	{
		myAudio.Play ();
	}
	public void Play()
	{
		PlayAudio ();
		loading.SetActive (true);
		StartCoroutine (Loading ("LevelSelection"));
		// AddsCalling.Play runs in the same frame, before the coroutine's 1.5-second wait ends and
		// the load begins.
		AddsCalling.Play ();
	}
	



    public void MoreGames()
	{
		PlayAudio ();

		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void RateUs()
	{
		PlayAudio ();

		

		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.police.officer");
	}



	IEnumerator Loading(string levelName)
	{
		// The fixed delay keeps the loading panel visible before the scene load starts.
		yield return new WaitForSeconds (1.5f);
		AsyncOperation operation = SceneManager.LoadSceneAsync (levelName);
		while (!operation.isDone) {
			float progress = Mathf.Clamp01 (operation.progress / 0.9f);

			LoadingText.text = (progress * 100f).ToString ("f0") + "  %";

			yield return null;
		}
		yield return asynLoading;
	}
	public void FreeCash_Fun()
	{

		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 300);
		CashText.text = PlayerPrefs.GetInt ("Cash").ToString ();

	}

}
