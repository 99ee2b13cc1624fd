/*
 * Destroys its game object once the child Animation stops playing; without one it stays.
 */
using UnityEngine;

public class AnimationDestory : MonoBehaviour {
	
	Animation mAnimation;
	
	void Start() {
		mAnimation = GetComponentInChildren<Animation>();
	}

	void Update () {
	
		if(mAnimation == null)
			return;


		if(mAnimation.isPlaying == false)
			Destroy(this.gameObject);
	}
}
