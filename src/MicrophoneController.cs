/*
 * Listens to the microphone, records once speech is loud enough and plays it back at raised pitch
 * before listening again. Play starts startMicRecord, which opens a looping device clip and hands
 * off to getMicData. That coroutine polls new samples, publishes their peak in the static MyMax
 * and restarts itself each pass. It stays idle until IsCanRecord is set true. A recording ends
 * after WaitTime of quiet, then replayRecoredData plays the buffer and waitToRestartMic calls
 * startMicRecord again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MicrophoneController : MonoBehaviour
{
		private const float WaitTime = 0.7f;
		private const int SamplingRate = 44100;

		public System.Action MicrophoneStartRecord = () => { };
		public System.Action MicrophoneEndRecord = () => { };
		public System.Action MicrophoneStartSpeak = () => { };
		public System.Action MicrophoneEndSpeak = () => { };

		[HideInInspector]
		public float MaxRecordTime = 20.0f;
		public float relexTime = 0.5f;

		private float relexTimeData;
		/// <summary>
		/// Update counts relexTimeData down from relexTime after each restart;
		/// MicrophoneStartRecord fires only after that, though recording starts regardless.
		/// </summary>
		private bool relexed = true;
		private bool ReachMaxRecordTime = false;
		private LinkedList<float> recordData = new LinkedList<float>();
		private AudioClip microphoneClip;
		private float voiceDetectLevel = 0.25f;
		private int lastReadPositio;
		private static float myMax;
		private static float SoundZoom = 10.0f;
		private bool isRecordingMic = false;
		private float clipPlayTime;
		private bool mMicrophoneRecording;
		private bool mMicrophoneSpeaking;
		private float mStartRecordTime;
		private bool mIsCanRecord = false;
		private bool mHasAuthorizationMicrophone = true;
		private bool mAuthorizationMicrophoneing;
		private float mStartWaitTime;
		private bool mIsWaiting = false;
		private AudioClip myClip;

		public bool HasAuthorizationMicrophone { get { return mHasAuthorizationMicrophone; } }

		public bool AuthorizationMicrophoneing { get { return mAuthorizationMicrophoneing; } }

		public void UserAuthorizationMicrophone ()
		{
				mAuthorizationMicrophoneing = false;
				mHasAuthorizationMicrophone = true;
		}

		void hasUserAuthorizationMicrophoneEvent ()
		{
				mAuthorizationMicrophoneing = false;
				mHasAuthorizationMicrophone = true;
		}

		void notHasUserAuthorizationMicrophoneEvent ()
		{
				mAuthorizationMicrophoneing = false;
				mHasAuthorizationMicrophone = false;
		}

		void Start ()
		{
				mStartWaitTime = Time.time;
		}

		public void Play ()
		{
				StartCoroutine ("startMicRecord");
		}

		public bool IsCanRecord {
				set { mIsCanRecord = value; }
		}

		public static float MyMax {
				get { return myMax; }
		}

		IEnumerator startMicRecord ()
		{
				// With no device the coroutine ends at once; the loop never repeats.
				while (Microphone.devices.Length == 0) {
						yield break;
				}
				if (microphoneClip != null) {
						Destroy (microphoneClip);
						microphoneClip = null;
				}
				recordData.Clear ();
				isRecordingMic = false;
				mIsWaiting = false;
				relexed = false;
				relexTimeData = relexTime;

				// The buffer holds MaxRecordTime plus five seconds: at defaults, 25 × 44100 =
				// 1,102,500 samples.
				microphoneClip = Microphone.Start (null, true, (int)MaxRecordTime + 5, SamplingRate);
				while (Microphone.GetPosition (null) <= 0) {
						yield return new WaitForEndOfFrame ();
				}
				StartCoroutine (getMicData ());
		}

		IEnumerator getMicData ()
		{
				while (mIsCanRecord != true) {
						yield return new WaitForEndOfFrame ();
				}

				yield return new WaitForSeconds (0.01f);
				int currentPosition = Microphone.GetPosition (null);
				// sz counts samples written since the last pass; at one or fewer nothing is
				// analysed, but the read position still advances.
				int sz = currentPosition - lastReadPositio;
				if (sz > 1) {
						float[] d = new float[sz - 1];
						microphoneClip.GetData (d, lastReadPositio);
						float maxValue = 0;
						foreach (var s in d) {
								maxValue = maxValue > Mathf.Abs (s) ? maxValue : Mathf.Abs (s);
						}

						myMax = maxValue;

						if (isRecordingMic) {
								// Past MaxRecordTime the peak is treated as silence, so the quiet
								// timer can end the recording.
								if (Time.time - mStartRecordTime >= MaxRecordTime) {
										myMax = 0;
								}
								// Ends once quiet has lasted WaitTime (0.7 s) since
								// mStartWaitTime; mIsCanRecord goes false so the next Play waits
								// for re-enabling.
								if ((myMax < voiceDetectLevel && mIsWaiting == true && Time.time - mStartWaitTime >= WaitTime) || ReachMaxRecordTime) {
										ReachMaxRecordTime = false;
										mMicrophoneRecording = false;
										MicrophoneEndRecord ();
										mIsCanRecord = false;

										yield return new WaitForSeconds (0.2f);
										replayRecoredData ();
										yield break;
								} else if (myMax < voiceDetectLevel && mIsWaiting == false) {
										mStartWaitTime = Time.time;
										mIsWaiting = true;

								} else if (myMax >= voiceDetectLevel && mIsWaiting == true) {

										mIsWaiting = false;
								}
								if (mMicrophoneRecording == false) {
										mStartRecordTime = Time.time;
										ReachMaxRecordTime = false;
										mMicrophoneRecording = true;
								}

								foreach (var item in d) {
										recordData.AddLast (item);
								}
						} else {
								// Before speech, chunks are discarded; the first loud chunk starts
								// a fresh buffer.
								if (myMax > voiceDetectLevel) {
										isRecordingMic = true;
										recordData.Clear ();
										if (relexed == true)
												MicrophoneStartRecord ();
										foreach (var item in d) {
												recordData.AddLast (item);
										}
								
								}
						}

				}
				lastReadPositio = currentPosition;
				StartCoroutine (getMicData ());
		}

		public void replayRecoredData ()
		{
				if (mMicrophoneSpeaking == false) {
						// Start Speak
						MicrophoneStartSpeak ();
						mMicrophoneSpeaking = true;
				}
				Microphone.End (null);

				float[] samples;

				samples = new float[recordData.Count];

				int i = 0;
				foreach (float item in recordData) {
						samples [i] = item;
						// SoundZoom amplifies tenfold: a 0.05 sample becomes 0.5.
						samples [i] *= SoundZoom;
						i++;
				}
				if (myClip != null) {
						Destroy (myClip);
						myClip = null;
				}
				myClip = AudioClip.Create ("tom", samples.Length, 1, SamplingRate, false, false);

				myClip.SetData (samples, 0);

				AudioSource audio = GetComponent<AudioSource>();
				audio.clip = myClip;
				audio.Play ();
				audio.loop = false;
				audio.pitch = 1.5f;
				audio.volume = 1f;

				// Duration allows for pitch: 88,200 samples at 44100 Hz and pitch 1.5 last 88200 /
				// 66150 ≈ 1.33 s.
				clipPlayTime = samples.Length / ((float)SamplingRate * audio.pitch);
				StartCoroutine ("waitToRestartMic");
				
		}

		IEnumerator waitToRestartMic ()
		{
				// Waits for playback plus 0.2 s, frees the clip, reports speech end and resumes
				// listening.
				yield return new WaitForSeconds (clipPlayTime + 0.2f);
				this.GetComponent<AudioSource>().clip = null;
				mMicrophoneSpeaking = false;
				MicrophoneEndSpeak ();
				if (myClip != null) {
						Destroy (myClip);
						myClip = null;
				}
				StartCoroutine ("startMicRecord");
		}

		void Update ()
		{
				if (relexTimeData > 0 && relexed == false) {
						relexTimeData -= Time.deltaTime;
				} else
						relexed = true;
		}

		void OnDestroy ()
		{
				if (myClip != null) {
						Destroy (myClip);
						myClip = null;
				}
				Microphone.End (null);
				if (microphoneClip != null) {
						Destroy (microphoneClip);
						microphoneClip = null;
				}
				recordData.Clear ();
		}
}
