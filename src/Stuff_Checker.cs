/*
 * Shows the player's saved clothing on a character. Each category transform holds one child per
 * item. On enable, all items are hidden, then the children at saved PlayerPrefs indices are shown.
 * Start runs after the first OnEnable; at level 0 it replaces that outfit with the first shirt and
 * pants and no accessories. Update hides one hair child whenever any of the first four hats is
 * active.
 */
using UnityEngine;

public class Stuff_Checker : MonoBehaviour {

	public Transform Shirts;
	public Transform Pents;
	public Transform Tie;
	public Transform Shoes;
	public Transform Hats;
	public Transform hair;
	void OnEnable () {

		// deactivate all 
		for (int i = 0; i < Shirts.childCount; i++) {
			Shirts.GetChild (i).gameObject.SetActive (false); // Shirts
		}
		for (int i = 0; i < Pents.childCount; i++) {
			Pents.GetChild (i).gameObject.SetActive (false); // Pents
		}	
		for (int i = 0; i < Tie.childCount; i++) {
			Tie.GetChild (i).gameObject.SetActive (false); // Tie	
		}
		for (int i = 0; i < Shoes.childCount; i++) {
			Shoes.GetChild (i).gameObject.SetActive (false); // Shoes
		}
		for (int i = 0; i < Hats.childCount; i++) {
			Hats.GetChild (i).gameObject.SetActive (false); // Hats
		}
		// Shirt and pants are always shown; a missing key gives index 0, the first child.
		Shirts.GetChild (PlayerPrefs.GetInt ("Shirts")).gameObject.SetActive (true);
		Pents.GetChild (PlayerPrefs.GetInt ("Pents")).gameObject.SetActive (true);

		// A hat is shown if any of the five ownership flags is 1; the saved Hats index itself is
		// not compared with those flags.
		if (PlayerPrefs.GetInt ("HatsOwned0") == 1 || PlayerPrefs.GetInt ("HatsOwned1") == 1 || PlayerPrefs.GetInt ("HatsOwned2") == 1 || PlayerPrefs.GetInt ("HatsOwned3") == 1 || PlayerPrefs.GetInt ("HatsOwned4") == 1) {
			Hats.GetChild (PlayerPrefs.GetInt ("Hats")).gameObject.SetActive (true);
		} 
		// Tie and shoe ownership flags start at 1, so the index-0 item is covered by the HasKey
		// checks below.
		if (PlayerPrefs.GetInt ("TieOwned1") == 1 || PlayerPrefs.GetInt ("TieOwned2") == 1 || PlayerPrefs.GetInt ("TieOwned3") == 1 || PlayerPrefs.GetInt ("TieOwned4") == 1) {
			Tie.GetChild (PlayerPrefs.GetInt ("Tie")).gameObject.SetActive (true);
		} 
		if (PlayerPrefs.GetInt ("ShoesOwned1") == 1 || PlayerPrefs.GetInt ("ShoesOwned2") == 1 || PlayerPrefs.GetInt ("ShoesOwned3") == 1 || PlayerPrefs.GetInt ("ShoesOwned4") == 1) {
			Shoes.GetChild (PlayerPrefs.GetInt ("Shoes")).gameObject.SetActive (true);
		} 
		// The first tie is shown only when the Tie key exists and equals 0; with no key, ties stay
		// hidden even though GetInt would return 0.
		if (PlayerPrefs.HasKey ("Tie")) {
			if (PlayerPrefs.GetInt ("Tie") == 0) {
				Tie.GetChild (PlayerPrefs.GetInt ("Tie")).gameObject.SetActive (true);
			} 
		} 
		if (PlayerPrefs.HasKey ("Shoes")) {
			if (PlayerPrefs.GetInt ("Shoes") == 0) {
				Shoes.GetChild (PlayerPrefs.GetInt ("Shoes")).gameObject.SetActive (true);
			} 
		}
	}
	void Start()
	{		
		// At level 0 this resets the saved outfit to the first shirt and pants and hides every
		// tie, shoe and hat.
		if (PlayerPrefs.GetInt ("CurentLevel") == 0) {
			
			for (int i = 0; i < Shirts.childCount; i++) {
				Shirts.GetChild (i).gameObject.SetActive (false);
			}
			Shirts.GetChild (0).gameObject.SetActive (true);
			for (int i = 0; i < Pents.childCount; i++) {
				Pents.GetChild (i).gameObject.SetActive (false);
			}	
			Pents.GetChild (0).gameObject.SetActive (true);
			for (int i = 0; i < Tie.childCount; i++) {
				Tie.GetChild (i).gameObject.SetActive (false);
			}
			for (int i = 0; i < Shoes.childCount; i++) {
				Shoes.GetChild (i).gameObject.SetActive (false);
			}
			for (int i = 0; i < Hats.childCount; i++) {
				Hats.GetChild (i).gameObject.SetActive (false);
			}
		}
	}
	void Update()
	{
		// Only hat children 0 to 3 are checked, so a hat at index 4 or above leaves the hair
		// shown. Hats needs at least four children and hair at least two, or GetChild throws. This
		// runs every frame and prints each frame while a hat is on.
		if (Hats.GetChild (0).gameObject.activeInHierarchy || Hats.GetChild (1).gameObject.activeInHierarchy || Hats.GetChild (2).gameObject.activeInHierarchy || Hats.GetChild (3).gameObject.activeInHierarchy) {
			hair.GetChild (1).gameObject.SetActive (false);
			print ("hair false");
		} else {
			hair.GetChild (1).gameObject.SetActive (true);
		}
	}
}
