/*
 * Plays a sound once when the object starts.
 */
using UnityEngine;

public class SPAStarSound : MonoBehaviour {
	
	void Start () {
		CCSound.Play("1.05");
	}
}
