using UnityEngine;

public class VolumeEffectController : MonoBehaviour
{
		public VolumeEffect[] mEffects;
		/// <summary>
		/// The bar's count at silence, before UpdateMusicBar's jitter; the rest of the lights scale
		/// with MicrophoneController.MyMax.
		/// </summary>
		int mBaseCount = 4;
		int mCurCount;
		float mStartTime;

		// Use this for initialization
		void Start ()
		{
				mCurCount = mBaseCount;
				mStartTime = Time.time;
				InvokeRepeating("UpdateMusicBar",0,0.05f);
		}

		void UpdateMusicBar(){
				// With 12 lights and a peak of 0.5 this gives 4 + 4 = 8.
				int calCount = mBaseCount + (int)(MicrophoneController.MyMax * (mEffects.Length - mBaseCount));
				// Jitter of -3 to 0 keeps the bar flickering; Random.Range on ints excludes the
				// upper bound.
				calCount = Random.Range(calCount - 3,calCount + 1);
				
				// The bar moves by at most one light per 50 ms tick so it rises and falls
				// smoothly.
				if(calCount > mCurCount)
				{
						calCount = mCurCount + 1;
						mCurCount = calCount;
				} else if (calCount < mCurCount)
				{
						calCount = mCurCount - 1;
						mCurCount = calCount;
				} else
				{
						mCurCount = calCount;
				}
				for (int i = 0; i < mEffects.Length; i++) {
						// Lights 0 to calCount are lit, so calCount + 1 lights show.
						if(i <= calCount){
								mEffects[i].setEffect(true);
						} else {
								mEffects[i].setEffect(false);
						}
				}
		}
	
		void OnDestroy()
		{
				CancelInvoke("UpdateMusicBar");
		}
}
