/*
 * Step plays the clip as a one-shot on the cached AudioSource, so overlapping steps do not cut
 * each other off.
 */
using UnityEngine;

public class FootSteps : MonoBehaviour {
	AudioSource audioSource;
	public AudioClip clip;
	// Use this for initialization
	void Awake () {
		audioSource = GetComponent<AudioSource>();
	}
	void Step(){
		audioSource.PlayOneShot(clip);
	}
}
