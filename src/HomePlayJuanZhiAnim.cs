/*
 * Plays the Animation clips in a fixed order: the start clip once, the loop clip three times, then
 * the end clip. Each wait lasts one clip's length.
 */
using UnityEngine;
using System.Collections;

public class HomePlayJuanZhiAnim : MonoBehaviour {
	Animation mAnim;
	// Use this for initialization
	void Start () {
		mAnim = transform.GetComponent<Animation>();
		StartCoroutine(PlayAnim());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator PlayAnim() {
		mAnim.Play("juanzhi_start");
		yield return new WaitForSeconds(mAnim.GetClip("juanzhi_start").length);

		for(int i = 0; i < 3; i ++) {
			mAnim.Play("juanzhi_loop");
			yield return new WaitForSeconds(mAnim.GetClip("juanzhi_loop").length);
		}
		
		// Nothing waits after the end clip, so the coroutine finishes once it starts.
		mAnim.Play("juanzhi_end");
	}
}
