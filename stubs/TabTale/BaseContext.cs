// Stand-in for the publisher SDK's BaseContext (an MVCS context that binds the SDK's services).
namespace TabTale
{
	using UnityEngine;
	using strange.extensions.context.impl;
	using TabTale.Plugins.Ads;
	using TabTale.Publishing;

	public class BaseContext : MVCSContext
	{
		public BaseContext(MonoBehaviour view) : base(view)
		{
			BindSdkServices();
			StartSdkUpdater();
		}

		void BindSdkServices()
		{
			injectionBinder.Bind<BackButtonService>().ToSingleton();
			injectionBinder.Bind<SoundManager>().ToSingleton();

			injectionBinder.Bind<IBillingService>().To<BillingService>().ToSingleton();
			injectionBinder.Bind<ItemConfigModel>().ToSingleton();
			injectionBinder.Bind<InventoryStateModel>().ToSingleton();
			injectionBinder.Bind<NetworkCheck>().ToSingleton();
			injectionBinder.Bind<StoreManager>().ToSingleton();

			injectionBinder.Bind<IAppInfo>().To<AppInfo>().ToSingleton();
			injectionBinder.Bind<GeneralParameterConfigModel>().ToSingleton();
			injectionBinder.Bind<RateUsStateModel>().ToSingleton();
			injectionBinder.Bind<IModalityManager>().To<ModalityManager>().ToSingleton();

			injectionBinder.Bind<LocationClosedSignal>().ToSingleton();
			injectionBinder.Bind<ILocationManager>().To<LocationManager>().ToSingleton();
			injectionBinder.Bind<RequestRewardedAdsSignal>().ToSingleton();
			injectionBinder.Bind<RewardedAdReadySignal>().ToSingleton();
			injectionBinder.Bind<RewardedAdResultSignal>().ToSingleton();
			injectionBinder.Bind<IRewardedAds>().To<RewardedAds>().ToSingleton();

			injectionBinder.Bind<ISocialService>().To<SocialService>().ToSingleton();
			injectionBinder.Bind<ISyncService>().To<SyncService>().ToSingleton();
			injectionBinder.Bind<SocialStateModel>().ToSingleton();
			injectionBinder.Bind<ILocalNotificationService>().To<LocalNotificationService>().ToSingleton();

			// Made now so it hears RequestRewardedAdsSignal from the first request on.
			injectionBinder.GetInstance<IRewardedAds>();
		}

		/// <summary>
		/// The back key is polled by an object that survives scene loads.
		/// </summary>
		void StartSdkUpdater()
		{
			GameObject updaterObject = new GameObject("~SDK");
			UnityEngine.Object.DontDestroyOnLoad(updaterObject);
			SdkUpdater updater = updaterObject.AddComponent<SdkUpdater>();
			updater.m_BackButtonService = injectionBinder.GetInstance<BackButtonService>();
		}
	}
}
