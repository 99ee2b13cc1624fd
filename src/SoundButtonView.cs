/*
 * Sound toggle. On Start it shows the stored setting and applies it again; on click it applies the
 * new state and records an analytics count whose label is the inverse of isOn.
 */
using System;
using UnityEngine;
using TabTale;

public class SoundButtonView : CCToggleButton
{
  protected override void Start ()
  {
    base.Start ();
    isOn = CCSound.GetSoundEnable ();
    CCSound.SetSoundEnable (isOn);
  }

  protected override void OnButtonClick ()
  {
    base.OnButtonClick ();
    CCSound.SetSoundEnable (isOn);
    
    string label = !isOn ? "On" : "Off";
    label = "Sound_" + label;
    
    CCFlurry.Count ("Cover_Page", "Clicks", label);
  }
}
