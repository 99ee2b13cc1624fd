// Stand-in for the publisher SDK's ads: interstitial locations and rewarded videos, always ready, watched at once.
namespace TabTale
{
	using strange.extensions.signal.impl;

	public enum GameElementType
	{
		State
	}

	public class GameElementData
	{
		public GameElementType type;
		public string key;
		public int value;

		public GameElementData(GameElementType type, string key, int value)
		{
			this.type = type;
			this.key = key;
			this.value = value;
		}
	}

	/// <summary>
	/// The bool is whether a rewarded video is ready.
	/// </summary>
	public class RewardedAdReadySignal : Signal<bool> { }
}

namespace TabTale.Publishing
{
	using UnityEngine;
	using strange.extensions.signal.impl;

	public enum ApplicationLocation
	{
		Interstitial,
		SceneTransitions
	}

	public class LocationResult
	{
		public ApplicationLocation location;
	}

	public class LocationClosedSignal : Signal<LocationResult> { }

	public interface ILocationManager
	{
		bool IsReady(ApplicationLocation location);
		void Show(ApplicationLocation location);
	}

	public class LocationManager : ILocationManager
	{
		[Inject]
		public LocationClosedSignal locationClosedSignal { get; set; }

		public bool IsReady(ApplicationLocation location)
		{
			return true;
		}

		/// <summary>
		/// The ad is reported closed before Show returns.
		/// </summary>
		public void Show(ApplicationLocation location)
		{
			Debug.Log("[ad] interstitial " + location);
			locationClosedSignal.Dispatch(new LocationResult { location = location });
		}
	}

	public class RequestRewardedAdsSignal : Signal<GameElementData> { }

	/// <summary>
	/// The bool is whether the video was watched to the end.
	/// </summary>
	public class RewardedAdResultSignal : Signal<bool, GameElementData> { }

	public interface IRewardedAds
	{
		bool IsAdReady();
	}

	/// <summary>
	/// Shows a video for each RequestRewardedAdsSignal: watched and closed at once, then the next one
	/// is ready.
	/// </summary>
	public class RewardedAds : IRewardedAds
	{
		[Inject]
		public RequestRewardedAdsSignal requestSignal { get; set; }

		[Inject]
		public RewardedAdResultSignal resultSignal { get; set; }

		[Inject]
		public RewardedAdReadySignal readySignal { get; set; }

		[PostConstruct]
		public void Init()
		{
			requestSignal.AddListener(ShowVideo);
		}

		public bool IsAdReady()
		{
			return true;
		}

		void ShowVideo(GameElementData data)
		{
			Debug.Log("[ad] rewarded video " + data.key);
			resultSignal.Dispatch(true, data);
			readySignal.Dispatch(true);
		}
	}
}
