/*
 * Runs the level selection screen. On start it unlocks buttons up to the highest saved level. Its
 * button handlers store the chosen level, show a loading panel and load a scene asynchronously
 * while printing percentage progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.Advertisements;


public class LevelSelection : MonoBehaviour {
	
	private int unlockLevelNum;
	public GameObject loading;
	public Text LoadingText;
	public Text CashText;
	public Text description;
	public Transform levels;
	public Transform PlayBtn;
	public string[] tasks;
	AsyncOperation asynLoading;
	
	public Transform LvlImgs;

	void Start () {

		// GetInt returns 0 for a missing key, so a fresh install counts as level 0 unlocked.
		unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		// Only at level 0 does the description show a task, taken from tasks[0].
		if (unlockLevelNum == 0) {
			description.text = tasks [unlockLevelNum];

		}

		
		
		// The bound is inclusive, so with unlockLevelNum 2 buttons 0, 1 and 2 under the first
		// child of levels become interactable; the saved number must stay below that child's
		// count.
		for (int i = 0; i <= unlockLevelNum; i++) {
			levels.GetChild (0).GetChild (i).GetComponent<Button> ().interactable = true;
		}

		GoogleAnalyticsV4.instance.LogScreen("Level Selection");
		


       
	}

	public void BackButton()
	{

       
		loading.gameObject.SetActive (true);
		StartCoroutine (Loading ("Main Menu"));
	}
	
	public void PlayLevel(int lvl)
	{
		// Saved before loading so the chosen level persists into the gameplay scene.
		PlayerPrefs.SetInt ("CurentLevel",lvl);
		PlayerPrefs.Save ();
		loading.SetActive (true);
		StartCoroutine (Loading ("GamePlayMain"));


	}
	public void Play_Fun()
	{
	
		loading.SetActive (true);
		StartCoroutine (Loading ("GamePlayMain"));



	}

	IEnumerator Loading(string levelName)
	{
		
		AsyncOperation operation = SceneManager.LoadSceneAsync (levelName);
		while (!operation.isDone) {
			// Async loads report progress only up to 0.9 before activation, so dividing by 0.9
			// maps it to 0..1; for example, 0.45 shows "50 %".
			float progress = Mathf.Clamp01 (operation.progress / 0.9f);
			LoadingText.text = (progress * 100f).ToString ("f0") + " %";
			yield return null;
		}
		yield return asynLoading;
	}
	public void FreeCash_Fun()
	{

		// Each call adds 300 with no limit and refreshes the label from the stored value.
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + 300);
		CashText.text = PlayerPrefs.GetInt ("Cash").ToString ();

	}
	
}
