/*
 * Checks the cover page, the intro, the map and scene transitions. The tests drive the game's own
 * GameMainController.EnterScene and the Play runner's commands, then read the loaded level,
 * GameData's scene IDs, the scene status, saved counters and printed lines. Map builds the common
 * start: a second on the cover page, a direct jump to the map, and back if the daily card covers
 * it. Several tests reach the first context's injection binder to listen to or dispatch signals. A
 * later run can be started from an earlier one's Data, which the intro test uses to see a second
 * start.
 */
using System;
using System.IO;
using TabTale.Zenmenia;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class IntroMapTests
    {
        /// <summary>
        /// A fresh game sent from the cover page to the map by the game's own EnterScene.
        /// </summary>
        static Play Map(string data = null)
        {
            // One second lets the cover page start before EnterScene is called directly.
            Play play = new Play(data).Do("wait 1");
            GameMainController.EnterScene(GameSceneID.Map);
            // Three seconds cover the transition into the map before the daily card is looked for
            // by name.
            play.Do("wait 3");
            // The daily card covers the map on the first visit: back closes it.
            if (Active("DailyGiftCard(Clone)"))
                play.Do("back", "wait 1");
            return play;
        }

        static bool Active(string name)
        {
            // True only when HostGame.Find returns an object for the name.
            return HostGame.Find(name) != null;
        }

        [Fact]
        public void EnteringAnActivityKeepsTheTransitionAsksForAnAdAndEndsInPlay()
        {
            Play play = Map();
            // Reaching the map through EnterScene asks for no interstitial.
            Assert.False(play.Printed("[ad] interstitial"));

            // At 1.3 s the scene IDs have already switched to Home. The status is still Ready, the
            // transition screen is up, and its interstitial has been requested.
            play.Do("click Home", "wait 1.3");
            Assert.Equal(GameSceneID.Map, GameData.Instance.lastSceneId);
            Assert.Equal(GameSceneID.Home, GameData.Instance.CurSceneID);
            Assert.Equal(SceneStatus.Ready, GameMainController.SceneStaus);
            Assert.True(Active("UI Scene Transition(Clone)"));
            Assert.True(play.Printed("[ad] interstitial SceneTransitions"));
            // Three seconds later the Home level is loaded, the transition screen is gone, and the
            // status is Play.
            play.Do("wait 3");
            Assert.True(play.Printed("[scene] Home"));
            Assert.False(Active("UI Scene Transition(Clone)"));
            Assert.Equal(SceneStatus.Play, GameMainController.SceneStaus);
        }

        [Fact]
        public void OnlyUnlockedActivitiesCountTowardsRateUs()
        {
            Play play = new Play().Do("wait 1");
            // Entering Home, Clinic, Spa and Feed, three seconds each, must leave the rate-us
            // limit unreached. Entering Dress afterwards reaches it.
            foreach (GameSceneID id in new[] { GameSceneID.Home, GameSceneID.Clinic, GameSceneID.Spa, GameSceneID.Feed })
            {
                GameMainController.EnterScene(id);
                play.Do("wait 3");
            }
            Assert.False(GameData.Instance.FinishRateusShowedLimit());

            GameMainController.EnterScene(GameSceneID.Dress);
            play.Do("wait 3");
            Assert.True(GameData.Instance.FinishRateusShowedLimit());
        }

        [Fact]
        public void BackQuitsFromTheCoverPageAndLeavesTheIntroForIt()
        {
            // Back on the cover page leads to the host's default back action, which is printed.
            Play play = new Play().Do("wait 1", "back");
            Assert.True(play.Printed("[back] default action"));

            // Scene_Back leaves the cover page for the intro. Back from the intro returns to
            // CoverPage and records OpenAnim as the last scene.
            play.Do("click Scene_Back", "wait 2", "back", "wait 3");
            Assert.Equal("CoverPage", Application.loadedLevelName);
            Assert.Equal(GameSceneID.OpenAnim, GameData.Instance.lastSceneId);
        }

        [Fact]
        public void TheTouchMaskBlocksClicksAndPutsTapsOverTheUI()
        {
            Play play = new Play().Do("wait 1");
            bool overUI = false;
            // The listener stores IsUGUITouched at each tap, so overUI shows how the last tap was
            // taken.
            GameMainController.Instance.m_TapSignal.AddListener(g => overUI = GameMainController.Instance.IsUGUITouched);

            // With touch disabled, the tap on the pet counts as over the UI and ScreenMask blocks
            // the Scene_Back click, so the cover page stays.
            GameMainController.Instance.SetTouchEnable(false);
            play.Do("tap player(Clone)", "click Scene_Back", "wait 3");
            Assert.True(overUI);
            Assert.True(play.Printed("[host] Scene_Back is covered by ScreenMask"));
            Assert.Equal("CoverPage", Application.loadedLevelName);

            // With touch enabled again, the same tap is not over the UI and Scene_Back leads to
            // OpenAnim.
            GameMainController.Instance.SetTouchEnable(true);
            play.Do("tap player(Clone)", "click Scene_Back", "wait 3");
            Assert.False(overUI);
            Assert.Equal("OpenAnim", Application.loadedLevelName);
        }

        [Fact]
        public void OnlyOneDragButtonIsHeldAtATime()
        {
            new Play().Do("wait 1");
            // The buttons are added to new GameObjects, and their pointer handlers are called with
            // null event data.
            CCDragButton first = new GameObject("first").AddComponent<CCDragButton>();
            CCDragButton second = new GameObject("second").AddComponent<CCDragButton>();

            // The first press takes m_CurDrag. The second press is ignored, so its scale stays 1.
            first.OnPointerDown(null);
            second.OnPointerDown(null);
            Assert.Equal(first, CCDragButton.m_CurDrag);
            Assert.Equal(1f, second.transform.localScale.x);

            // Releasing the first frees m_CurDrag, so the second press now takes it. The final
            // release leaves m_CurDrag free again, since it is reached through the type and so
            // outlives this test.
            first.OnPointerUp(null);
            second.OnPointerDown(null);
            Assert.Equal(second, CCDragButton.m_CurDrag);
            second.OnPointerUp(null);
        }

        [Fact]
        public void MoreAppsClicksAreCountedOnTheCoverPageAndTheMap()
        {
            // The same button is counted under the page it sits on: Cover_Page, then Map.
            Play play = new Play().Do("wait 1", "click More_Apps");
            Assert.True(play.Printed("[analytics] Cover_Page {Clicks: More_Apps}"));

            play = Map().Do("click More_Apps");
            Assert.True(play.Printed("[analytics] Map {Clicks: More_Apps}"));
        }

        [Fact]
        public void TheIntroPlaysOnceInFullThenOffersTheSkipButton()
        {
            // On a fresh game, Go_Next is absent two seconds into the intro. Six more seconds let
            // the intro run to the end and land on HomeSelect.
            Play first = new Play().Do("wait 1", "click Scene_Back", "wait 2");
            Assert.False(Active("Go_Next"));
            first.Do("wait 6");
            Assert.True(first.Printed("[sound] intro_music"));
            Assert.True(first.Printed("[anim] CameraAnim: f3"));
            Assert.True(first.Printed("[analytics] Intro_Animation_Completed"));
            Assert.Equal(1, PlayerPrefs.GetInt("open"));
            Assert.Equal("HomeSelect", Application.loadedLevelName);
            // A run started from this Data gets Go_Next in its intro.
            first.Quit();

            // The transition screen takes the touches until it is gone.
            Play second = new Play(first.Data).Do("wait 1", "click Scene_Back", "wait 0.3", "click Go_Next");
            // At 0.3 s the transition screen still covers Go_Next. Two seconds later the click
            // skips the intro.
            Assert.True(second.Printed("[host] Go_Next is covered by UI Scene Transition(Clone)"));
            second.Do("wait 2", "click Go_Next", "wait 3");
            Assert.True(second.Printed("[analytics] Intro_Animation_Skipped"));
            Assert.Equal("HomeSelect", Application.loadedLevelName);
        }

        [Fact]
        public void ATileZoomsInToItsSceneAndTheMapZoomsOutOnReturn()
        {
            Play play = Map();
            // The tile's screen point before the zoom, to compare with the point after the return.
            Vector2 tile = HostGame.ScreenPosition(HostGame.Find("Tile_Home"));
            // Half a second after the click, SelectedSign sits on the tile, touch is off, and the
            // map is scaled above 1.1.
            play.Do("click Home", "wait 0.5");
            Transform map = HostGame.Find("Map").transform;
            Assert.True(HostGame.Find("Tile_Home").transform.position == HostGame.Find("SelectedSign").transform.position);
            Assert.False(GameMainController.Instance.GetTouchEnable());
            Assert.True(map.localScale.x > 1.1f);

            // After four seconds Home is loaded and UB_MapEntryCount is 1.
            play.Do("wait 4");
            Assert.Equal("Home", Application.loadedLevelName);
            Assert.Equal(1, GameData.Instance.recordStateModel.GetInt("UB_MapEntryCount"));

            // Back returns to HomeSelect. Map is looked up again because the level was loaded
            // anew, and it starts at scale 2.3.
            play.Do("back", "wait 0.5");
            map = HostGame.Find("Map").transform;
            Assert.Equal("HomeSelect", Application.loadedLevelName);
            Assert.Equal(2.3f, map.localScale.x, 3);
            // After 2.5 s the map is at scale 1 and touch is back on.
            play.Do("wait 2.5");
            Assert.Equal(1f, map.localScale.x, 3);
            Assert.True(GameMainController.Instance.GetTouchEnable());
            // Back where it was, on the screen.
            Vector2 back = HostGame.ScreenPosition(HostGame.Find("Tile_Home"));
            // The tile must be back at its first screen point to the nearest pixel, and inside the
            // screen.
            Assert.Equal(tile.x, back.x, 0);
            Assert.Equal(tile.y, back.y, 0);
            Assert.True(tile.x > 0 && tile.x < Screen.width && tile.y > 0 && tile.y < Screen.height);
        }

        [Fact]
        public void PartyIsEnteredStraightFromItsMapView()
        {
            // Map_Party enters Party directly and leaves UB_MapEntryCount at 0.
            Play play = Map().Do("click Map_Party", "wait 3");

            Assert.Equal("Party", Application.loadedLevelName);
            Assert.Equal(0, GameData.Instance.recordStateModel.GetInt("UB_MapEntryCount"));
        }

        [Fact]
        public void TilesShowTheirPetsAndTheSavedRoom()
        {
            Play play = new Play().Do("wait 1");
            // Writes a blank 500 × 336 PNG as the saved room picture before the map loads, so the
            // Home tile has a file to show.
            File.WriteAllBytes(Application.temporaryCachePath + "/HomeScreenShot_1.png", new Texture2D(500, 336).EncodeToPNG());
            GameMainController.EnterScene(GameSceneID.Map);
            play.Do("wait 3");

            // The Feed tile's pet is Character_3 at world scale 1, wearing the headdress, turned
            // to 323 degrees, and playing its standby clip.
            Transform feedPet = HostGame.Find("Tile_Feed").transform.Find("Pet/player(Clone)");
            Assert.Equal(GameCharacterID.Character_3, feedPet.GetComponent<CCCharacterControl>().CharacterID);
            Assert.Equal(1f, feedPet.lossyScale.x, 3);
            Assert.NotNull(feedPet.Find("headdress_010_color_001(Clone)"));
            Assert.Equal(323f, feedPet.localEulerAngles.y, 1);
            Assert.True(play.Printed("[anim] player(Clone): hospital_standby01"));
            // The Home tile shows the picture at half scale, while HomePlay's tile has no sprite.
            Transform room = HostGame.Find("Tile_Home").transform.Find("Background");
            Assert.NotNull(room.GetComponent<Image>().sprite);
            Assert.Equal(0.5f, room.localScale.x, 3);
            Assert.Null(HostGame.Find("Tile_HomePlay").transform.Find("Background").GetComponent<Image>().sprite);
        }

        [Fact]
        public void TheLockedPartyTileRefusesEntryAndOpensWhenItsCountdownEnds()
        {
            Play play = new Play().Do("wait 1");
            // Starting the daily present time now keeps the Party tile locked.
            GameData.Instance.SetDailyPresentStartTime();
            GameMainController.EnterScene(GameSceneID.Map);
            play.Do("wait 3", "click Map_Party", "wait 2");

            Assert.True(play.Printed("[host] Map_Party is covered by Party_Lock"));
            Assert.Equal("HomeSelect", Application.loadedLevelName);
            // The countdown reads 05:58 or 05:59 followed by seconds.
            Assert.Matches("^05:5[89]:[0-5][0-9]$", HostGame.Find("CountDown").GetComponent<Text>().text);

            // Moving the saved start an hour back, written in "G" format, ends the lock within 1.5
            // s. Clinic_Lock stays.
            GameData.Instance.recordStateModel.SetData("DailyPresentTime", DateTime.Now.AddHours(-1).ToString("G"));
            play.Do("wait 1.5");
            Assert.False(Active("CountDown"));
            Assert.False(Active("Party_Lock"));
            Assert.True(Active("Clinic_Lock"));
        }

        [Fact]
        public void AFinishedScenesGiftIsDrivenToThePetsHome()
        {
            Play play = new Play().Do("wait 1");
            GameCharacterID arrived = GameCharacterID.None;
            ((strange.extensions.context.impl.CrossContext)strange.extensions.context.impl.Context.firstContext).injectionBinder
                .GetInstance<GiftCarEndSignal>().AddListener(id => arrived = id);
            // Enters Feed and creates the gift sender there. Nine seconds carry the game back
            // towards the map.
            GameMainController.EnterScene(GameSceneID.Feed);
            play.Do("wait 3");
            SceneSendGift.Create();
            play.Do("wait 9");

            // The daily card of the return shows first; the car sets off once it is closed.
            Assert.True(play.Printed("[popup] DailyGiftCard"));
            // While the daily card shows, no arrival has been signalled.
            Assert.Equal(GameCharacterID.None, arrived);
            // Closing the card with back starts the car on HomeSelect, with touch off, carrying
            // the food gift picture.
            play.Do("back", "wait 1");
            Assert.Equal("HomeSelect", Application.loadedLevelName);
            Assert.Equal("home_gift_food", HostGame.Find("GiftCar").GetComponentInChildren<Image>(true).sprite.name);
            Assert.False(GameMainController.Instance.GetTouchEnable());
            // The gift leaves from the car and goes into the first pet's house.
            Transform car = HostGame.Find("GiftCar").transform.Find("Car");
            // Polls in steps of 0.034 s, up to 200 times, for the gift to show. The gift starts at
            // the car's screen point, and a second poll waits until it hides at the Home tile's x.
            GameObject gift = car.Find("Gift").gameObject;
            for (int i = 0; i < 200 && !gift.activeSelf; i++)
                play.Do("wait 0.034");
            Assert.Equal(HostGame.ScreenPosition(car.gameObject), HostGame.ScreenPosition(gift));
            for (int i = 0; i < 200 && gift.activeSelf; i++)
                play.Do("wait 0.034");
            Assert.Equal(HostGame.ScreenPosition(HostGame.Find("Tile_Home")).x, HostGame.ScreenPosition(gift).x, 0);
            // Two seconds later GiftCarEndSignal has reported Character_1 and touch is back on.
            play.Do("wait 2");
            Assert.Equal(GameCharacterID.Character_1, arrived);
            Assert.True(GameMainController.Instance.GetTouchEnable());

            // A second gift leaves the car at its full size again.
            ((strange.extensions.context.impl.CrossContext)strange.extensions.context.impl.Context.firstContext).injectionBinder
                .GetInstance<GiftCarStartSignal>().Dispatch(GameSceneID.Feed);
            // A second start from GiftCarStartSignal must show the gift again at scale one,
            // whatever scale the first trip left it at.
            for (int i = 0; i < 200 && !gift.activeSelf; i++)
                play.Do("wait 0.034");
            Assert.Equal(Vector3.one, gift.transform.localScale);
        }
    }
}
