using UnityEngine;

public class VolumeEffect : MonoBehaviour
{
		public Material EffectOn;
		public Material EffectOff;
		
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
		
		}

		/// <summary>
		/// Switches one light of the loudness bar between the lit and unlit materials.
		/// </summary>
		public void setEffect(bool pIsOn){
				if(pIsOn == true){
						GetComponent<Renderer>().material = EffectOn;
				} else {
						GetComponent<Renderer>().material = EffectOff;
				}
		}
}
