// Stand-in for the publisher SDK's rate-us types: the service interface, dialog result, state and config models.
namespace TabTale
{
	using System;
	using System.Text.Json;
	using UnityEngine;

	public interface IRateUsService
	{
	}

	/// <summary>
	/// Rate and Close are the game popup's names for Accepted and Rejected.
	/// </summary>
	public enum RateUsDialogResult
	{
		Accepted,
		Rejected,
		Rate = Accepted,
		Close = Rejected
	}

	/// <summary>
	/// Kept in PlayerPrefs as JSON, written on every change.
	/// </summary>
	public class RateUsStateModel
	{
		const string PrefsKey = "sdk_rateus_state";

		internal class State
		{
			public bool NeverShow { get; set; }
			public DateTime LastDisplayed { get; set; }
			public int SatisfactionPoints { get; set; }
			public string LastUpdateVersion { get; set; } = "0";
		}

		State m_State;

		public RateUsStateModel()
		{
			string json = PlayerPrefs.GetString(PrefsKey, "");
			m_State = json == "" ? new State() : JsonSerializer.Deserialize<State>(json);
		}

		public bool NeverShow
		{
			get { return m_State.NeverShow; }
			set { m_State.NeverShow = value; Save(); }
		}

		public DateTime LastDisplayed
		{
			get { return m_State.LastDisplayed; }
			set { m_State.LastDisplayed = value; Save(); }
		}

		public int SatisfactionPoints
		{
			get { return m_State.SatisfactionPoints; }
			set { m_State.SatisfactionPoints = value; Save(); }
		}

		public string LastUpdateVersion
		{
			get { return m_State.LastUpdateVersion; }
			set { m_State.LastUpdateVersion = value; Save(); }
		}

		void Save()
		{
			PlayerPrefs.SetString(PrefsKey, JsonSerializer.Serialize(m_State));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// No remote config: every key answers the caller's default.
	/// </summary>
	public class GeneralParameterConfigModel
	{
		public int GetInt(string key, int defaultValue)
		{
			return defaultValue;
		}
	}
}
