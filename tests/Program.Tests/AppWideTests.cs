/*
 * Checks app-wide behaviour by booting the game through Play, stepping it with scripted commands
 * such as "wait", "click", "drag" and "key", then asserting on the printed lines and on shared
 * singletons such as GameMainController.Instance, GameData.Instance and HomeData.Instance.
 * Services and signals come from the injection binder of the first context, so every test starts a
 * Play before it touches Binder. Persistence is checked by quitting a run and handing its Data to
 * a new Play, which must read the records back.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using strange.extensions.command.api;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using TabTale;
using TabTale.Zenmenia;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class AppWideTests
    {
        /// <summary>
        /// The cast to CrossContext and the read of firstContext rely on a Play having booted the
        /// game, which every test does before using this property.
        /// </summary>
        static IInjectionBinder Binder
        {
            get { return ((CrossContext)Context.firstContext).injectionBinder; }
        }

        [Fact]
        public void SoundButtonMutesAndUnmutesEveryLayer()
        {
            Play play = new Play().Do("wait 1", "click SoundButton");

            Assert.False(CCSound.GetSoundEnable());
            Assert.True(play.Printed("[sound] all layers muted"));
            // The click that mutes is logged as Sound_On and the next one as Sound_Off, and the
            // asserts pin that pairing.
            Assert.True(play.Printed("[analytics] Cover_Page {Clicks: Sound_On}"));

            play.Do("click SoundButton");
            Assert.True(CCSound.GetSoundEnable());
            // The mute and unmute lines both stay in Lines, so Printed alone cannot show the
            // order; taking the last "[sound] all" line checks that unmuting came after muting.
            Assert.Equal("[sound] all layers unmuted", play.Lines.Last(l => l.StartsWith("[sound] all")));
            Assert.True(play.Printed("[analytics] Cover_Page {Clicks: Sound_Off}"));
        }

        [Fact]
        public void LanguageFollowsTheMachineAndNotificationsAreRequested()
        {
            // CurrentUICulture outlives the test on this thread, so it is saved here and restored
            // in finally for the tests that follow.
            CultureInfo culture = CultureInfo.CurrentUICulture;
            try
            {
                // The language is taken from the machine's UI culture at boot, and Japanese gives
                // language_ja.
                CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
                Play play = new Play().Do("wait 1");
                Assert.Equal("language_ja", GameLocalization.language);
                Assert.True(GameLocalization.localizationHasBeenSet);

                // Old notifications are cancelled before the general ones are registered.
                int cancel = play.Lines.IndexOf("[notification] cancel all");
                // IndexOf gives -1 for a missing line, so the first bound proves the cancel was
                // printed and the second that it came before the general registration; a missing
                // registration also fails, since nothing is below -1.
                Assert.True(0 <= cancel && cancel < play.Lines.IndexOf("[notification] register general"));
                Assert.True(play.Printed("[notification] init, cancel old ones: True"));

                // A second boot under French settles on language_en.
                CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
                new Play().Do("wait 1");
                Assert.Equal("language_en", GameLocalization.language);
            }
            finally
            {
                CultureInfo.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void EachMinuteOfPlayAddsOneToTheMinutesPlayed()
        {
            // Only whole minutes count: 59 seconds leave DurationTime at 0, and two more seconds,
            // 61 in all, make it 1.
            Play play = new Play().Do("wait 59");
            Assert.Equal(0, GameMainController.Instance.gameRecord.DurationTime);

            play.Do("wait 2");
            Assert.Equal(1, GameMainController.Instance.gameRecord.DurationTime);
        }

        [Fact]
        public void TheNextLaunchReadsBackTheSavedRecords()
        {
            // Records are changed through the live singletons and the binder, then Quit ends the
            // run so its Data can seed the next launch.
            Play first = new Play().Do("wait 1");
            GameData.Instance.AddItemCount("Feed_001", 2);
            CCCharacterManager characters = Binder.GetInstance<CCCharacterManager>();
            // CCDressItemData(Top, 3, 2) is read back below as "Top,2,3": the string gives the
            // type, then the last argument, then the middle one.
            characters.SetDressData(GameCharacterID.Character_2, new[] { new CCDressItemData(DressType.Top, 3, 2) });
            characters.Save();
            HomeData.Instance.AddCharacter(GameCharacterID.Character_2);
            HomeData.Instance.AddButtonItem(HomeItemTag.Wall_02, HomeColor.Color_1);
            HomeData.Instance.AddGift(GameSceneID.Spa);
            GameData.Instance.SetDailyPresentStartTime();
            first.Quit();

            // Starting from first.Data means every assert below reads state restored from the
            // first run.
            new Play(first.Data).Do("wait 1");

            Assert.Equal(2, GameData.Instance.GetItemCount("Feed_001"));
            Assert.Equal("Top,2,3", Binder.GetInstance<CCCharacterManager>().GetDressData(GameCharacterID.Character_2).Single().ToString());
            Assert.Contains(GameCharacterID.Character_2, HomeData.Instance.m_SaveCharater);
            // The wall item counts on Character_1's bar, not on the newly added Character_2's.
            Assert.Equal(1, HomeData.Instance.GetBarData(GameCharacterID.Character_1).GetItemCount(HomeItemTag.Wall_02));
            Assert.Equal(GameSceneID.Spa, HomeData.Instance.NewGiftType());
            // After SetDailyPresentStartTime, the daily present is still locked on the next
            // launch.
            Assert.False(GameData.Instance.DailyPresentCanUnlocked);
        }

        [Fact]
        public void ASavedStateComesBackUnderItsParentWithItsOwnScale()
        {
            new Play().Do("wait 1");
            Transform home = new GameObject("Home").transform;
            Transform big = new GameObject("Big").transform;
            big.localScale = new Vector3(2, 2, 2);
            Transform item = new GameObject("Item").transform;
            item.parent = home;
            GameObjectState state = new GameObjectState();
            state.Save(item);

            // Moving the item under Big, which is scaled by 2, changes its parent; Load must bring
            // back Home as the parent and a local scale of one.
            item.parent = big;
            state.Load();
            Assert.Same(home, item.parent);
            Assert.Equal(Vector3.one, item.localScale);
        }

        [Fact]
        public void ADragButtonLetsGoOfItsPressAsTheDragStarts()
        {
            Play play = new Play().Do("wait 1");
            // EnterScene is called directly instead of going through the map, and three seconds
            // give the Feed scene time before Feed_005 is looked up.
            GameMainController.EnterScene(GameSceneID.Feed);
            play.Do("wait 3");
            CCDragButton food = HostGame.Find("Feed_005").GetComponent<CCDragButton>();
            List<string> heard = new List<string>();
            // Each event records the press flag and the current x scale, so "True 1.1" then "False
            // 1" means the button grows to 1.1 on press and is back at 1 when the release fires as
            // the drag starts.
            food.onPress += (button, press) => heard.Add(press + " " + button.transform.localScale.x);

            play.Do("drag Feed_005 Feed_004", "wait 3");
            Assert.Equal(new[] { "True 1.1", "False 1" }, heard);
        }

        [Fact]
        public void BillingEventsBecomeTheGameSignals()
        {
            new Play().Do("wait 1");
            List<string> heard = new List<string>();
            Binder.GetInstance<PurchaseCancelledSignal>().AddListener(item => heard.Add("cancelled " + item.id));
            Binder.GetInstance<PurchasedItemSignal>().AddListener(item => heard.Add("purchased " + item.id));
            Binder.GetInstance<PurchasesRestoredSignal>().AddListener(ok => heard.Add("restored " + ok));
            Binder.GetInstance<BillerServiceReadySignal>().AddListener(() => heard.Add("ready"));
            // Cast to the concrete class for the test-purchase call and for the non-public ready
            // event read below.
            BillingService billing = (BillingService)Binder.GetInstance<IBillingService>();

            // A second Init is ignored, so each event is heard once.
            Binder.GetInstance<BillingServiceEvents>().Init();
            // Buying the clinic in this run is reported as cancelled, and the empty id given to
            // CompleteTestPurchase adds nothing; only the four expected entries may appear, in
            // this order.
            Binder.GetInstance<StoreManager>().PurchaseItem("clinic");
            billing.RestoreTransactions();
            billing.CompleteTestPurchase("");
            billing.CompleteTestPurchase("spa");
            // The ready event is a non-public field, so it is read by reflection and raised with
            // Success_With_Errors, which the ready signal still reports.
            System.Delegate ready = (System.Delegate)typeof(BillingService)
                .GetField("OnBillerReadyEvent", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(billing);
            ready.DynamicInvoke(BillerInitState.Success_With_Errors);

            Assert.Equal(new[] { "cancelled clinic", "restored True", "purchased spa", "ready" }, heard);
        }

        [Fact]
        public void SocialAndSettingsSignalsRunTheirCommands()
        {
            Play play = new Play().Do("wait 1");
            Binder.GetInstance<ShowAchievementsSignal>().Dispatch();
            Binder.GetInstance<ShowLeaderboardSignal>().Dispatch();
            Binder.GetInstance<ReportMaxProgressSignal>().Dispatch(7);
            Binder.GetInstance<SocialNetworkUserEmailReadySignal>().Dispatch("pet@example.com");
            Binder.GetInstance<SocialNetworkInitSignal>().Dispatch();
            Binder.GetInstance<OpenSettingSignal>().Dispatch();
            // The commands print after their signals; this extra second lets them do so before the
            // asserts, which also require that no "[exception]" line appeared.
            play.Do("wait 1");

            Assert.True(play.Printed("[social] achievements: not signed in"));
            Assert.True(play.Printed("[social] leaderboard: not signed in"));
            Assert.True(play.Printed("[sync] max progress 7"));
            Assert.True(play.Printed("[social] e-mail pet@example.com"));
            Assert.NotNull(HostGame.Find("SettingsModal(Clone)"));
            Assert.Empty(play.Lines.FindAll(l => l.StartsWith("[exception]")));
        }

        [Fact]
        public void SaveImageSignalWritesTheScreenshot()
        {
            Play play = new Play().Do("wait 1");
            // The file is written under Application.temporaryCachePath with the dispatched name,
            // and the photo line repeats that name.
            Binder.GetInstance<SaveImageSignal>().Dispatch("party_photo_shot.png");

            Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "party_photo_shot.png")));
            Assert.True(play.Printed("[photo] party_photo_shot.png"));
        }

        [Fact]
        public void DebugAidsToggleThePanelReplayTheGiftCarAndAddStars()
        {
            // DebugButton toggles: the first click shows DebugPanel and the second removes it.
            Play play = new Play().Do("wait 1", "click DebugButton");
            Assert.NotNull(HostGame.Find("DebugPanel"));
            play.Do("click DebugButton");
            Assert.Null(HostGame.Find("DebugPanel"));

            GameMainController.EnterScene(GameSceneID.Map);
            // On the map, after six seconds to settle, A and 2.5 seconds bring in the Gift, and
            // touch stays disabled while it is shown.
            play.Do("wait 6", "key A", "wait 2.5");
            Assert.NotNull(HostGame.Find("Gift"));
            Assert.False(GameMainController.Instance.GetTouchEnable());

            GameMainController.EnterScene(GameSceneID.Home);
            // In Home, one S and ten seconds leave the bar at 10, and A then makes Dress the next
            // gift.
            play.Do("wait 6", "key S", "wait 10", "key A");
            Assert.Equal(10, Object.FindObjectOfType<GameProcessBarManager>().StatusValue);
            Assert.Equal(GameSceneID.Dress, HomeData.Instance.NewGiftType());
        }
    }
}
