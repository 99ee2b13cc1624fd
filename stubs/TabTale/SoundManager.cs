// Stand-in for the publisher SDK's sound manager (layers with mute state; plays by logging "[music]"/"[sound]").
namespace TabTale
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	public enum SoundLayer
	{
		Main,
		Music
	}

	public class SoundManager
	{
		HashSet<SoundLayer> m_MutedLayers = new HashSet<SoundLayer>();

		public void PlaySound(List<string> sounds, SoundLayer layer, bool loop)
		{
			foreach (string sound in sounds)
			{
				Play(sound, layer);
			}
		}

		public void PlayTimedSound(List<string> sounds, SoundLayer layer, float time)
		{
			foreach (string sound in sounds)
			{
				Play(sound, layer);
			}
		}

		/// <summary>
		/// Nothing keeps playing in the stand-in, so there is nothing to stop.
		/// </summary>
		public void StopSoundLayer(SoundLayer layer)
		{
		}

		public void MuteAllLayers()
		{
			foreach (SoundLayer layer in Enum.GetValues(typeof(SoundLayer)))
			{
				m_MutedLayers.Add(layer);
			}
			Debug.Log("[sound] all layers muted");
		}

		public void UnMuteAllLayers()
		{
			m_MutedLayers.Clear();
			Debug.Log("[sound] all layers unmuted");
		}

		public bool IsLayerMuted(SoundLayer layer)
		{
			return m_MutedLayers.Contains(layer);
		}

		void Play(string sound, SoundLayer layer)
		{
			if (string.IsNullOrEmpty(sound))
			{
				return;
			}
			string tag = layer == SoundLayer.Music ? "[music] " : "[sound] ";
			Debug.Log(tag + sound + (IsLayerMuted(layer) ? " (muted)" : ""));
		}
	}
}
