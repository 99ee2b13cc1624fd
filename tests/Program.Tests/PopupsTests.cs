/*
 * Drives the game's popups, store and scene locks through a Play session fed with scripted
 * commands such as "wait", "click", "drag" and "back", then checks the lines it printed along with
 * the game's singletons and scene objects. Each test starts a session with NewGame, moves between
 * scenes with Visit, and finds objects by name with HostGame.Find. Purchases are either reported
 * through the billing service by PayFor or written straight into the inventory. A test that passes
 * play.Data from a quit session into NewGame checks what carries over to the next launch.
 */
using strange.extensions.context.impl;
using TabTale;
using TabTale.Zenmenia;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class PopupsTests
    {
        /// <summary>
        /// Tests call this with no argument for a first launch, or with play.Data from a quit
        /// session for the next launch; the single wait lets startup run before the test acts.
        /// </summary>
        static Play NewGame(string data = null)
        {
            return new Play(data).Do("wait 1");
        }

        /// <summary>
        /// Enters each scene in turn, as the map and the scenes' back buttons do.
        /// </summary>
        static Play Visit(Play play, params GameSceneID[] scenes)
        {
            foreach (GameSceneID id in scenes)
            {
                GameMainController.EnterScene(id);
                // Each scene gets its own wait, so its entry and any popup it raises are done
                // before the next scene is entered.
                play.Do("wait 4");
            }
            return play;
        }

        /// <summary>
        /// The locked sing room: the lock popup, then the mini store, whose Store_Gostore opens the
        /// main store.
        /// </summary>
        static Play OpenMainStore()
        {
            // A new game has the sing room locked, so entering it leaves the mini store open over
            // the lock popup, and Store_Gostore is clicked there.
            return Visit(NewGame(), GameSceneID.Singroom).Do("click Store_Gostore", "wait 1");
        }

        /// <summary>
        /// A test's own call: the store reports the product paid.
        /// </summary>
        static void PayFor(GameProductID id)
        {
            // The cast to the concrete BillingService reaches CompleteTestPurchase, and it throws
            // InvalidCastException if the binder holds some other IBillingService.
            BillingService billing = (BillingService)((CrossContext)Context.firstContext).injectionBinder.GetInstance<IBillingService>();
            // The StoreData product key is the same key that the "[billing] purchase" lines print.
            billing.CompleteTestPurchase(StoreData.Instance.GetProductKey(id));
        }

        static bool Owned(GameProductID id)
        {
            return GameMainController.Instance.IsPurchased(id);
        }

        static string Price(GameProductID id)
        {
            // This reads the Price label of the open store's Product_<id> button, which the tests
            // below expect to show "Unlocked" once the product is owned.
            return HostGame.Find("Product_" + id).transform.Find("Price").GetComponent<Text>().text;
        }

        /// <summary>
        /// A marker of the item's lock badge, which sits on the item or beside it.
        /// </summary>
        static bool Badge(string item, string marker)
        {
            Transform owner = HostGame.Find(item).transform;
            // The cloned badge is looked for under the item first and then under the item's
            // parent.
            Transform badge = owner.Find("ItemButtonState(Clone)") ?? owner.parent.Find("ItemButtonState(Clone)");
            // activeSelf reads only the marker's own flag and ignores whether its parents are
            // active.
            return badge.Find(marker).gameObject.activeSelf;
        }

        [Fact]
        public void BackOnTheMapTheDailyCardInvitesToThePartyAndSureGoesThere()
        {
            // One activity (Feed) followed by a return to the map is enough to bring up the daily
            // card on a new game.
            Play play = Visit(NewGame(), GameSceneID.Feed, GameSceneID.Map);

            Assert.True(play.Printed("[popup] DailyGiftCard"));
            Assert.True(GameMainController.Instance.gameRecord.GetBool("DailyPresentShowed"));
            // On this first showing the card has no close button, so Sure is the only way out.
            Assert.Null(HostGame.Find("Popup_Close"));
            play.Do("click Home");
            Assert.True(play.Printed("[host] Home is covered by DailyGiftCard(Clone)"));
            // Sure on the card leads into the party scene.
            play.Do("click Popup_Sure", "wait 5");
            Assert.True(play.Printed("[scene] Party"));
            Assert.Equal(GameSceneID.Party, GameData.Instance.CurSceneID);
        }

        [Fact]
        public void TheDailyCardsLaterButtonClosesItAndItIsShownOnce()
        {
            Play play = NewGame();
            // As after a visit to the party earlier in this launch: the card shows Later.
            GameMainController.Instance.hasShowedFirstProcessDaily = true;
            // With the flag set, the card shown on this return to the map has a Popup_Close
            // button.
            Visit(play, GameSceneID.Feed, GameSceneID.Map);

            play.Do("click Popup_Close", "wait 1");
            Assert.Null(HostGame.Find("DailyGiftCard(Clone)"));
            Assert.Equal(GameSceneID.Map, GameData.Instance.CurSceneID);
            Visit(play, GameSceneID.Dress, GameSceneID.Map);
            // The card is printed only once, even though the test returns to the map a second time
            // after Dress.
            Assert.Single(play.Lines.FindAll(l => l == "[popup] DailyGiftCard"));
        }

        [Fact]
        public void AfterThreeActivitiesTheMapAsksForARatingAndSureOpensTheStorePage()
        {
            // Three activities (Feed, Dress, Party) followed by a return to the map bring up the
            // rating popup.
            Play play = Visit(NewGame(), GameSceneID.Feed, GameSceneID.Dress, GameSceneID.Party, GameSceneID.Map);

            Assert.True(play.Printed("[popup] RateUsPopup"));
            play.Do("click Popup_Sure", "wait 1");
            Assert.True(play.Printed("[url] market://details?id=com.example.game"));
            Assert.Null(HostGame.Find("RateUsPopup(Clone)"));
        }

        [Fact]
        public void DontAskAgainKeepsTheRatingAwayOnTheNextLaunch()
        {
            Play play = Visit(NewGame(), GameSceneID.Feed, GameSceneID.Dress, GameSceneID.Party, GameSceneID.Map);
            // RateUs_Ask is ticked before closing, and no URL is opened.
            play.Do("click RateUs_Ask", "click Popup_Close", "wait 1");
            Assert.False(play.Printed("[url]"));
            play.Quit();

            // The next launch starts from the quit session's data and repeats three activities and
            // a return to the map, with Home taking Party's place.
            Play next = Visit(NewGame(play.Data), GameSceneID.Feed, GameSceneID.Dress, GameSceneID.Home, GameSceneID.Map);
            Assert.False(next.Printed("[popup] RateUsPopup"));
        }

        [Fact]
        public void APurchaseInTheStoreEndsUnpaidAndTheSceneStaysLocked()
        {
            // In this host, purchases started from the store end cancelled and unpaid, and each
            // product's click is still logged to analytics.
            Play play = OpenMainStore().Do("click Product_Sing", "click Product_Party");

            Assert.True(play.Printed("[billing] purchase " + StoreData.Instance.GetProductKey(GameProductID.Sing) + ": cancelled (unpaid)"));
            Assert.True(play.Printed("[billing] purchase " + StoreData.Instance.GetProductKey(GameProductID.Party) + ": cancelled (unpaid)"));
            Assert.True(play.Printed("[analytics] Store_Click {Store: MainStore, Item: Sing}"));
            Assert.False(Owned(GameProductID.Sing));
            Assert.NotEqual("Unlocked", Price(GameProductID.Sing));
            play.Do("click Popup_Close", "wait 1");
            // Closing the main store returns to the sing room's lock popup, which is still shown
            // because nothing was paid.
            Assert.NotNull(HostGame.Find("Panel_SceneLock(Clone)"));
        }

        [Fact]
        public void APaidProductIsOwnedRefreshesTheStoreAndClosingLeavesTheSceneOpen()
        {
            Play play = OpenMainStore();
            // The paid Sing product becomes owned and its price label changes to "Unlocked", while
            // FullVersion and Spa stay unowned.
            PayFor(GameProductID.Sing);

            Assert.True(Owned(GameProductID.Sing));
            Assert.False(Owned(GameProductID.FullVersion));
            Assert.Equal("Unlocked", Price(GameProductID.Sing));
            Assert.NotEqual("Unlocked", Price(GameProductID.Spa));
            play.Do("click Product_Sing", "click Popup_Close", "wait 1");
            // A click on an owned product starts no purchase.
            Assert.False(play.Printed("[billing] purchase " + StoreData.Instance.GetProductKey(GameProductID.Sing)));
            // Closing the store leaves no lock popup, because the sing room's product is now
            // owned.
            Assert.Null(HostGame.Find("Panel_SceneLock(Clone)"));
        }

        [Fact]
        public void TheFullVersionGrantsEveryProductAndTheSixProductsGrantTheFullVersion()
        {
            OpenMainStore();
            PayFor(GameProductID.FullVersion);
            // Paying for FullVersion alone makes the other products owned.
            Assert.True(Owned(GameProductID.Spa) && Owned(GameProductID.Party) && Owned(GameProductID.NoAds));

            // This is a new Play, and the checks below need FullVersion to be unowned at this
            // point.
            OpenMainStore();
            foreach (GameProductID id in new[] { GameProductID.Spa, GameProductID.Clinic, GameProductID.Sing, GameProductID.Party, GameProductID.AllItems })
                PayFor(id);
            // Five of the six products are paid, and FullVersion is still not owned.
            Assert.False(Owned(GameProductID.FullVersion));
            PayFor(GameProductID.NoAds);
            // The sixth product, NoAds, completes the set, and FullVersion becomes owned.
            Assert.True(Owned(GameProductID.FullVersion));
        }

        [Fact]
        public void RestoreAsksBillingAndTheTestToolsAreHidden()
        {
            Play play = OpenMainStore();

            // The store hides its Store_God and Store_Reset test buttons.
            Assert.Null(HostGame.Find("Store_God"));
            Assert.Null(HostGame.Find("Store_Reset"));
            play.Do("click Store_Restore");
            // Restore asks billing, which reports nothing to restore, so no ownership changes.
            Assert.True(play.Printed("[billing] restore: nothing to restore"));
            Assert.False(Owned(GameProductID.FullVersion));
        }

        [Fact]
        public void ALockedActivityShowsTheLockPopupThenTheMiniStoreOnceAndBackGoesToTheMap()
        {
            Play play = Visit(NewGame(), GameSceneID.Singroom);

            Assert.True(play.Printed("[popup] Panel_SceneLock"));
            Assert.NotNull(HostGame.Find("Panel_MiniStore(Clone)"));
            // Closing the mini store leaves the lock popup in place.
            play.Do("click Popup_Close", "wait 3");
            Assert.NotNull(HostGame.Find("Panel_SceneLock(Clone)"));
            Assert.Null(HostGame.Find("Panel_MiniStore(Clone)"));
            // The second Scene_Back is the popup's, over the scene's own.
            play.Do("click Scene_Back 2", "wait 3");
            // Going back prints the HomeSelect scene while CurSceneID reads Map.
            Assert.True(play.Printed("[scene] HomeSelect"));
            Assert.Equal(GameSceneID.Map, GameData.Instance.CurSceneID);
        }

        [Fact]
        public void TheLockedActivityTakesNoTouchUnderItsPopups()
        {
            // The drag starts on Clinic_Temp, but the mini store covers the item, so the item
            // never counts as finished.
            Play play = Visit(NewGame(), GameSceneID.Clinic).Do("drag Clinic_Temp player(Clone)", "wait 8");

            Assert.True(play.Printed("[host] Clinic_Temp is covered by Panel_MiniStore(Clone)"));
            Assert.False(GameData.Instance.GetCurSceneItemFinish(GameItemID.Clinic_Temp));
        }

        [Fact]
        public void InTheLockedPartyTheLockPopupCountsDownAndBackGoesToTheMap()
        {
            // The first party visit is free and unlocks nothing for later, so the third entry is
            // locked, and Popup_Close here dismisses the mini store.
            Play play = Visit(NewGame(), GameSceneID.Party, GameSceneID.Map, GameSceneID.Party);
            play.Do("click Popup_Close", "wait 1");

            Assert.True(HostGame.Find("CountDown").activeSelf);
            // The timer was set to six hours on the first party entry, and the waits since then
            // leave it just under that, so it reads 05:59.
            Assert.StartsWith("05:59:", HostGame.Find("CountDown").GetComponentInChildren<Text>().text);
            // The hardware back command leaves the locked party for the map.
            play.Do("back", "wait 3");
            Assert.Equal(GameSceneID.Map, GameData.Instance.CurSceneID);
        }

        [Fact]
        public void AWatchedVideoAddsSavedStockToALockedFoodAndReleasesIt()
        {
            Play play = Visit(NewGame(), GameSceneID.Feed);
            // On a new game, the first food carries the Free badge, which offers a video.
            Assert.True(Badge("Feed_001", "Free"));

            play.Do("click Feed_001");
            Assert.True(play.Printed("[analytics] Rewarded_Videos_Clicked {Name: Feed_Feed_001}"));
            Assert.True(play.Printed("[ad] rewarded video Feed_001"));
            // One watched video adds one unit of stock, and the badge then hides both Free and
            // Lock.
            Assert.Equal(1, GameData.Instance.GetItemCount("Feed_001"));
            Assert.False(Badge("Feed_001", "Free") || Badge("Feed_001", "Lock"));
            // The Free offer moves on to the next food.
            Assert.True(Badge("Feed_002", "Free"));
            play.Quit();
            NewGame(play.Data);
            // The stock is still there on the next launch.
            Assert.Equal(1, GameData.Instance.GetItemCount("Feed_001"));
        }

        [Fact]
        public void AWatchedVideoReleasesALockedDressItemForThisLaunchOnly()
        {
            Play play = Visit(NewGame(), GameSceneID.Dress).Do("click top_002");

            // The video is logged under the name Top_index_2, not under the item's own name.
            Assert.True(play.Printed("[ad] rewarded video Top_index_2"));
            Assert.False(Badge("top_002", "Free") || Badge("top_002", "Lock"));
            Assert.True(Badge("top_004", "Free"));
            play.Quit();
            Visit(NewGame(play.Data), GameSceneID.Dress);
            // After a relaunch, the dress item is locked again and shows the Free offer.
            Assert.True(Badge("top_002", "Free"));
        }

        [Fact]
        public void WithNoAdsOwnedALockedItemOpensTheMiniStoreInstead()
        {
            Play play = NewGame();
            // Owning NoAds from the start makes locked items show Lock in place of Free.
            GameMainController.Instance.m_Inventory.SetQuantity(StoreData.Instance.GetProductKey(GameProductID.NoAds), 1);
            Visit(play, GameSceneID.Feed);
            Assert.True(Badge("Feed_001", "Lock"));

            play.Do("click Feed_001");
            Assert.False(play.Printed("[ad] rewarded video"));
            Assert.NotNull(HostGame.Find("Panel_MiniStore(Clone)"));
            // With NoAds owned, a locked item opens the mini store as StoreType.ItemMini and
            // grants no stock.
            Assert.Equal(StoreType.ItemMini, MiniStoreManager.MiniStoreType);
            Assert.Equal(0, GameData.Instance.GetItemCount("Feed_001"));
        }

        [Fact]
        public void NoAdsBoughtAfterTheVideoWasOfferedTurnsTheLockToTheMiniStore()
        {
            Play play = Visit(NewGame(), GameSceneID.Feed);
            Assert.True(Badge("Feed_001", "Free"));
            GameMainController.Instance.m_Inventory.SetQuantity(StoreData.Instance.GetProductKey(GameProductID.NoAds), 1);
            ((CrossContext)Context.firstContext).injectionBinder.GetInstance<StoreUpdatePriceSignal>().Dispatch();
            Assert.True(Badge("Feed_001", "Lock"));

            play.Do("click Feed_001");
            // Once NoAds is owned, a click no longer plays a video and opens the mini store.
            Assert.False(play.Printed("[ad] rewarded video"));
            Assert.NotNull(HostGame.Find("Panel_MiniStore(Clone)"));
        }
    }
}
