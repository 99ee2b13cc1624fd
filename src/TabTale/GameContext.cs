/*
 * Sets up the StrangeIoC injection bindings for the game. The constructor takes
 * GameApplication.Instance and at once runs every bind step in a fixed order. Most signals are
 * bound as singletons so every injector shares one instance, and some are also marked CrossContext
 * so other contexts resolve the same binding. Signals bound through commandBinder create and run
 * their command each time they are dispatched.
 */
using UnityEngine;
using strange.extensions.signal.impl;

using TabTale;
using TabTale.Analytics;
using TabTale.Zenmenia;

/// <summary>
/// Carries a string payload to SaveImageCommand; it only gets a command binding below.
/// </summary>
public class SaveImageSignal : Signal<string> { }

namespace TabTale
{
    public class GameContext : BaseContext 
    {
        IGameApplication _container;

        public GameContext(MonoBehaviour view) : base(view)
        {
            _container = GameApplication.Instance;
            // Runs inside the constructor after base(view), so all bindings exist as soon as the
            // context is built.
            StartStrange();
        }

        public void StartStrange()
        {
            BindLifecycle();
            BindServices();
            BindStateModels();
            BindCustomDatas();
            BindCustomClass();
            BindSceneSignal();
        }
        void BindLifecycle()
        {
            injectionBinder.Bind<StartSignal>().ToSingleton();
            injectionBinder.Bind<OnDestroySignal>().ToSingleton();
        }
        void BindServices()
        {
            // ReBind replaces any earlier IAnalyticsService binding before binding
            // AnalyticsService.
            injectionBinder.ReBind<IAnalyticsService>().To<AnalyticsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<IRateUsService>().To<RateUsService>().ToSingleton().CrossContext();
        }
        void BindStateModels()
        {
            injectionBinder.Bind<GameRecordStateModel>().ToSingleton();
        }
        void BindCustomDatas()
        {

            // ToValue binds the existing GameData.Instance, so injected GameData is that same
            // object and not a new one.
            injectionBinder.Bind<GameData>().ToValue(GameData.Instance);

            injectionBinder.Bind<GameLoadLevelSignal>().ToSingleton();
            // Dispatching GameLoadLevelSignal creates and executes GameLoadLevelButtonCommand.
            commandBinder.Bind<GameLoadLevelSignal>().To<GameLoadLevelButtonCommand>();

            injectionBinder.Bind<GameDelayLoadLevelSignal>().ToSingleton();

            injectionBinder.Bind<GameLoadLevelFinishedSignal>().ToSingleton();
            injectionBinder.Bind<GameLoadLevelDelayFinishedSignal>().ToSingleton();

            injectionBinder.Bind<ShowOrHideMoreAppsSignal>().ToSingleton();

            injectionBinder.Bind<SceneStatusChangedSingal>().ToSingleton();
        }

        void BindCustomClass()
        {
            // These three are CrossContext but not singletons, so each injection can receive a new
            // instance.
            injectionBinder.Bind<TallenorAssetData>().CrossContext();
            injectionBinder.Bind<TallenorUICategoryData>().CrossContext();
            injectionBinder.Bind<TallenorMakeupPaintKit>().CrossContext();

            injectionBinder.Bind<ShowOrHideToolTipSignal>().ToSingleton();

            injectionBinder.Bind<UpdateRvButtonSignal>().ToSingleton();
            injectionBinder.Bind<RequestGeneralLocalNotificationSignal>().ToSingleton();
            commandBinder.Bind<RequestGeneralLocalNotificationSignal>().To<RequestGeneralLocalNotificationCommand>();

            injectionBinder.Bind<GameCommonIdButtonSignal>().ToSingleton();
            // Gesture signals are CrossContext singletons, so a dispatch reaches listeners in any
            // context, such as the clinic scene's tap handler.
            injectionBinder.Bind<TapGestureSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<DragGestureSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<PinchGestureSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<SwipeGestureSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TwoFingerDragGestureSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<EnableFingerGestureSignal>().ToSingleton().CrossContext();

            injectionBinder.Bind<ShowUISplashScreenSignal>().ToSingleton();
            injectionBinder.Bind<HideUISplashScreenSignal>().ToSingleton();

            injectionBinder.Bind<GameShowRateUsSignal>().ToSingleton();
            commandBinder.Bind<GameShowRateUsSignal>().To<GameShowRateUsCommand>();

            injectionBinder.Bind<ForbidButtonUITouchSignal>().ToSingleton();
            injectionBinder.Bind<GameUITouchDownAnimationSignal>().ToSingleton();
            commandBinder.Bind<GameUITouchDownAnimationSignal>().To<GameUITouchDownAnimationCommand>();
            injectionBinder.Bind<GameUITouchUpAnimationSignal>().ToSingleton();
            commandBinder.Bind<GameUITouchUpAnimationSignal>().To<GameUITouchUpAnimationCommand>();

            injectionBinder.Bind<StoreUpdatePriceSignal>().ToSingleton();

        }
        void BindSceneSignal()
        {
            injectionBinder.Bind<SelectHomeSignal>().ToSingleton();
            // Being a singleton lets GameSignal dispatch the same ProcessBarAddSignal instance
            // that its listeners inject.
            injectionBinder.Bind<ProcessBarAddSignal>().ToSingleton();
            injectionBinder.Bind<ShowPromptBubbleSignal>().ToSingleton();
            injectionBinder.Bind<GiftCarStartSignal>().ToSingleton();
            injectionBinder.Bind<GiftCarEndSignal>().ToSingleton();
            injectionBinder.Bind<SceneProcessSaveSignal>().ToSingleton();
            injectionBinder.Bind<RadioMenuSignal>().ToSingleton();
            injectionBinder.Bind<PartyBuildSignal>().ToSingleton();
            injectionBinder.Bind<PartyCharacterEnableSignal>().ToSingleton();
            injectionBinder.Bind<PartyCharacterPlayHatSignal>().ToSingleton();
            injectionBinder.Bind<PartyItemClickedSignal>().ToSingleton();
            injectionBinder.Bind<PartyCategoryFinishSignal>().ToSingleton();
            // Unlike its neighbours, SaveImageSignal has only a command binding and no injection
            // binding here.
            commandBinder.Bind<SaveImageSignal>().To<SaveImageCommand>();
            injectionBinder.Bind<CCPopupViewCloseSignal>().ToSingleton();
            injectionBinder.Bind<OnPopupClosedSingnal>().ToSingleton();
            injectionBinder.Bind<DressColorInitSignal>().ToSingleton();
            injectionBinder.Bind<DressColorBarShowSignal>().ToSingleton();
            injectionBinder.Bind<DressSceneChangeDress>().ToSingleton();
            injectionBinder.Bind<DressSceneCategoryBtnClick>().ToSingleton();
            injectionBinder.Bind<XrayFinishSingnal>().ToSingleton();
            injectionBinder.Bind<FindWormFinishSignal>().ToSingleton();
            // The clinic scene manager injects this singleton to hear when a drag item finishes.
            injectionBinder.Bind<GameItemFinishSignal>().ToSingleton();
            injectionBinder.Bind<DragBtnEnableSingnal>().ToSingleton();
            injectionBinder.Bind<PlayMediaSignal>().ToSingleton();
            injectionBinder.Bind<HomeGiftEndSignal>().ToSingleton();
            injectionBinder.Bind<ProducteItemClickSingle>().ToSingleton();
        }
    }
}
