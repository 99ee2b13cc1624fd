/*
 * Drives the Home scene with the Play runner and checks what each step leaves behind: object
 * names, records saved in GameData's recordStateModel, and the lines the run printed. Room builds
 * the usual start: it walks from the cover page to the map, puts the gifts into the bar, and only
 * then enters the room. Screen points are "x,y" strings that come from the constants, OnTheBar and
 * Screen, so every drag depends on the room layout given on the class. Play's Data carries saved
 * state into a new run. Wish and Open each return the same Play, so calls can be chained to grow
 * the bar.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using TabTale.Zenmenia;
using Host;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The room (scene "Home"). The camera looks at the wall from the open side, so a screen point
    /// left of the middle is a world x above 0. On the floor row y 440: x 280 is world x 2.9, x 400
    /// is 1.4, x 432 is 1.0 (an item stops at 3.1); the wall is above y 453; the pet stands in the
    /// middle at y 418 (x 453 to 567 on that row), the bar below y 150. The bar's buttons sit at x 60,
    /// 180, 300... in HomeData's order; a drag from one is an item drag only while it goes more up
    /// than sideways (380 up to the floor row), so Right is in reach of the first button and Left of
    /// the second (from the first, the finger crosses the left edge strip and the room scrolls a little).
    /// </summary>
    public class HomeTests
    {
        /// <summary>
        /// These drop points lie on the floor row. Left is world x 2.9 and Right is world x 1.0.
        /// Both can be reached by an upward drag from the first bar buttons.
        /// </summary>
        const string Left = "280,440";
        const string Right = "432,440";
        /// <summary>
        /// A point inside the bar, which lies below y 150. It is used as the drop target that sends
        /// an item back to the bar.
        /// </summary>
        const string Bar = "700,60";

        /// <summary>
        /// The point in the bar straight above a bar button (y 130): a drag there is an item drag
        /// that ends on the bar.
        /// </summary>
        static string OnTheBar(string button)
        {
            // Keeps the button's screen x and sets y to 130. The drag therefore goes straight up,
            // so it counts as an item drag, but it still ends inside the bar. The whole-number
            // format with the invariant culture gives the same "x,y" form as the constant points.
            return string.Format(CultureInfo.InvariantCulture, "{0:0},130", HostGame.ScreenPosition(Find(button)).x);
        }

        /// <summary>
        /// A game played from the cover page through the map into the room; the bar is given the
        /// items (HomeItemTag) and pets (GameCharacterID) first, as gift boxes give them.
        /// </summary>
        static Play Room(string data = null, params object[] gifts)
        {
            // Waits on the cover page, leaves it with Scene_Back, then waits ten seconds. The
            // gifts are added after this, so the bar is seeded before the room opens.
            Play play = new Play(data).Do("wait 1", "click Scene_Back", "wait 10");
            foreach (object gift in gifts)
            {
                // Any gift that is not a HomeItemTag is cast to GameCharacterID, so passing any
                // other type throws InvalidCastException. Every item gets Color_1, which is the
                // colour the saved record names.
                if (gift is HomeItemTag)
                    HomeData.Instance.AddButtonItem((HomeItemTag)gift, HomeColor.Color_1);
                else
                    HomeData.Instance.AddCharacter((GameCharacterID)gift);
            }
            // Home is clicked on the map. The five seconds cover the scene transition before a
            // test acts.
            return play.Do("click Home", "wait 5");
        }

        /// <summary>
        /// Returns null for a missing name; the tests depend on this in their Assert.Null checks.
        /// </summary>
        static GameObject Find(string name)
        {
            return HostGame.Find(name);
        }

        static T Get<T>(string name) where T : Component
        {
            // Throws NullReferenceException when no object has the name, because GetComponent is
            // called on a null reference.
            return HostGame.Find(name).GetComponent<T>();
        }

        /// <summary>
        /// The screen point "x,y" where the camera shows a point of the room.
        /// </summary>
        static string Screen(Vector3 world)
        {
            // WorldToScreenPoint gives pixels from the bottom-left corner, with depth in z. Only x
            // and y are kept, rounded to whole pixels.
            Vector3 p = Camera.main.WorldToScreenPoint(world);
            return string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0}", p.x, p.y);
        }

        static GameRecordStateModel Record
        {
            get { return GameData.Instance.recordStateModel; }
        }

        [Fact]
        public void QuittingInTheRoomSavesItAndTheNextRunRestoresIt()
        {
            // The lamp settles at Right. Its LockPos is read before Quit so that the second run
            // can be compared with it.
            Play first = Room(null, HomeItemTag.Home_01_Lamp).Do("drag button/home_01_lamp_01 " + Right, "wait 2");
            Vector3 placed = Get<HomeDragItem>("home_01_lamp_01(Clone)").LockPos;
            first.Quit();

            // The saved scene string holds the item by tag and colour, and the wall still at its
            // starting Wall_01.
            Assert.Contains("\"name\":\"Home_01_Lamp,Color_1\"", Record.GetString("HomeData_Scene"));
            Assert.Contains("\"wall\":\"Wall_01\"", Record.GetString("HomeData_Scene"));
            // A second run started from first.Data must rebuild the lamp within 0.001 of where it
            // stood. Its bar button must not come back.
            Room(first.Data);
            Assert.True(Vector3.Distance(placed, Find("home_01_lamp_01(Clone)").transform.position) < 0.001f);
            Assert.Null(Find("button/home_01_lamp_01"));
        }

        [Fact]
        public void AnItemDraggedOutOfTheBarIsPlacedOnAFreeSpot()
        {
            // Two sofas give the sofa button a count of 2, so after one sofa is placed the button
            // shows 1.
            Play play = Room(null, HomeItemTag.Home_01_Sofa, HomeItemTag.Home_01_Sofa, HomeItemTag.Home_01_Clock);
            play.Do("drag button/home_01_sofa_01 " + Left, "wait 2");

            HomeDragItem sofa = Get<HomeDragItem>("home_01_sofa_01(Clone)");
            // Left maps to world x 2.9, as the class summary gives, compared to one decimal.
            Assert.Equal(2.9f, sofa.LockPos.x, 1);
            Assert.True(play.Printed("[sound] 1.11"));
            Assert.True(play.Printed("[analytics] Gift_Used {Count: 1}"));
            Assert.Equal("1", Get<HomeButtonMenu>("button/home_01_sofa_01").Text.text);

            // A wall piece hangs on the wall under the finger.
            play.Do("drag button/home_01_clock_01 300,650", "wait 2");
            // The drop at y 650 is above the wall line at y 453. The clock therefore hangs at
            // about world y 2.7 rather than landing on the floor.
            Assert.Equal(2.7f, Find("home_01_clock_01(Clone)").transform.position.y, 1);
        }

        [Fact]
        public void AnItemDroppedOnAnotherOrOnTheBarGoesBackToTheBar()
        {
            // Twelve items give buttons at x 60 up to 60 + 11 × 120 = 1380, which is past the
            // 1024-wide screen. The scroll check at the end relies on this.
            Play play = Room(null, HomeItemTag.Home_01_Sofa, HomeItemTag.Home_01_Chair, HomeItemTag.Home_01_Vase, HomeItemTag.Home_02_Ball,
                HomeItemTag.Home_02_Bed, HomeItemTag.Home_02_Bookshelf, HomeItemTag.Home_02_Chair, HomeItemTag.Home_02_Clock,
                HomeItemTag.Home_02_Fireplace, HomeItemTag.Home_02_Hat, HomeItemTag.Home_02_Lamp, HomeItemTag.Home_02_Photoframe);
            // The chair is dropped on the sofa that already stands at Right. No chair clone is
            // made, and the chair button stays active.
            play.Do("drag button/home_01_sofa_01 " + Right, "wait 2", "drag button/home_01_chair_01 " + Right, "wait 2");
            Assert.Null(Find("home_01_chair_01(Clone)"));
            Assert.True(Find("button/home_01_chair_01").activeSelf);

            // Dropping on the bar also returns the chair. Only the sofa counts in HomeGiftUsed.
            play.Do("drag button/home_01_chair_01 " + OnTheBar("button/home_01_chair_01"), "wait 2");
            Assert.Null(Find("home_01_chair_01(Clone)"));
            Assert.Equal(1, Record.HomeGiftUsed);

            // A vase stands on shelves, not on a sofa.
            play.Do("drag button/home_01_vase_01 " + Right, "wait 2");
            // The vase is refused on the sofa at Right, so no vase clone exists.
            Assert.Null(Find("home_01_vase_01(Clone)"));

            // The long bar scrolls as far as its last button.
            play.Do("drag button/home_02_fireplace_01 100,60", "wait 1");
            // The drag from the fireplace button goes sideways along y 60, so it scrolls the bar
            // instead of lifting the item. The photoframe, last in the order, must end with its
            // screen x between 0 and 1024.
            Assert.InRange(HostGame.ScreenPosition(Find("button/home_02_photoframe_01")).x, 0, 1024);
        }

        [Fact]
        public void APropStandsOnAShelfAndGoesWithIt()
        {
            Play play = Room(null, HomeItemTag.Home_01_Bookshelf, HomeItemTag.Home_01_Vase);
            // The bookshelf is placed at Right first, so the vase dropped at the same point lands
            // on the shelf.
            play.Do("drag button/home_01_bookshelf_01 " + Right, "wait 2", "drag button/home_01_vase_01 " + Right, "wait 2");

            GameObject vase = Find("home_01_vase_01(Clone)");
            // The vase becomes a child of the shelf and stands at about world y 0.5, on the shelf
            // rather than on the floor.
            Assert.Equal("home_01_bookshelf_01(Clone)", vase.transform.parent.name);
            Assert.Equal(0.5f, vase.transform.position.y, 1);

            // Taken by its foot, below the vase (a touch on the vase takes the vase).
            play.Do("drag " + Screen(vase.transform.parent.position + new Vector3(0, -0.4f, 0.4f)) + " " + Bar, "wait 2");
            // The shelf was dragged by a point 0.4 below and 0.4 toward the camera from its
            // origin. The vase went to the bar with its parent, and both buttons came back.
            Assert.Null(Find("home_01_vase_01(Clone)"));
            Assert.NotNull(Find("button/home_01_vase_01"));
            Assert.NotNull(Find("button/home_01_bookshelf_01"));
            // Their shadows (the vase's hidden on the shelf) go with them.
            Assert.Equal(0, Find("GameObjectRoot").transform.childCount);
        }

        [Fact]
        public void APropOnTheFireplaceStandsOnItsMantel()
        {
            Play play = Room(null, HomeItemTag.Home_01_Fireplace, HomeItemTag.Home_01_Vase);
            // Same order as the shelf test: the fireplace goes to Right, then the vase is dropped
            // onto it.
            play.Do("drag button/home_01_fireplace_01 " + Right, "wait 2", "drag button/home_01_vase_01 " + Right, "wait 2");

            GameObject vase = Find("home_01_vase_01(Clone)");
            Assert.Equal("home_01_fireplace_01(Clone)", vase.transform.parent.name);
            // The mantel is 0.94 above the fireplace, and the vase's put bounce adds 0.01.
            Assert.Equal(0.95f, vase.transform.position.y - vase.transform.parent.position.y, 2);
        }

        [Fact]
        public void APlacedItemMovesGlidesBackOffAnotherOrGoesBackToTheBar()
        {
            Play play = Room(null, HomeItemTag.Home_01_Sofa, HomeItemTag.Home_01_Chair);
            // The sofa stands at Left and the chair at Right. The chair's LockPos is kept as the
            // spot it must glide back to.
            play.Do("drag button/home_01_sofa_01 " + Left, "wait 2", "drag button/home_01_chair_01 " + Right, "wait 2");
            HomeDragItem chair = Get<HomeDragItem>("home_01_chair_01(Clone)");
            Vector3 from = chair.LockPos;

            // When dropped on the sofa, the chair keeps its LockPos and glides back until it is
            // within 0.001 of that spot.
            play.Do("drag home_01_chair_01(Clone) " + Left, "wait 2");
            Assert.Equal(from, chair.LockPos);
            Assert.True(Vector3.Distance(from, chair.transform.position) < 0.001f);

            // Screen x 400 on the floor row is free and maps to world x 1.4, so the chair moves
            // there.
            play.Do("drag home_01_chair_01(Clone) 400,440", "wait 2");
            Assert.Equal(1.4f, chair.LockPos.x, 1);

            // A placed item dropped on the bar is destroyed, its button returns, and one
            // Gift_Removed is reported.
            play.Do("drag home_01_chair_01(Clone) " + Bar, "wait 2");
            Assert.Null(Find("home_01_chair_01(Clone)"));
            Assert.NotNull(Find("button/home_01_chair_01"));
            Assert.True(play.Printed("[analytics] Gift_Removed {Count: 1}"));
        }

        [Fact]
        public void TappingALampARadioOrATvSwitchesIt()
        {
            Play play = Room(null, HomeItemTag.Home_01_Lamp, HomeItemTag.Home_01_Radio, HomeItemTag.Home_01_TV);
            // The radio goes to Left and the lamp to Right. The TV button stays in the bar until
            // Left is free again.
            play.Do("drag button/home_01_radio_01 " + Left, "wait 2", "drag button/home_01_lamp_01 " + Right, "wait 2");
            // Clears the printed lines so the checks below see only what the taps print.
            play.Lines.Clear();

            // A tap on the lamp brings up a Light. A tap on the radio brings up Notes and plays
            // its radio clip.
            play.Do("tap home_01_lamp_01(Clone)", "wait 1", "tap home_01_radio_01(Clone)", "wait 1");
            Assert.True(play.Printed("[sound] 1.01"));
            Assert.NotNull(Find("Light"));
            Assert.NotNull(Find("Notes"));
            Assert.True(play.Printed("[anim] home_01_radio_01(Clone): radio"));

            // The radio goes back to the bar to free Left for the TV, and a tap on the TV starts
            // its video.
            play.Do("drag home_01_radio_01(Clone) " + Bar, "wait 2", "drag button/home_01_tv_01 " + Left, "wait 2", "tap home_01_TV_01(Clone)");
            Assert.True(play.Printed("[video] cocogirl.mp4 play"));
            // A second tap switches each one off: the Light object is gone and the video stops.
            play.Do("wait 1", "tap home_01_lamp_01(Clone)", "tap home_01_TV_01(Clone)");
            Assert.Null(Find("Light"));
            Assert.True(play.Printed("[video] cocogirl.mp4 stop"));
        }

        [Fact]
        public void AWallpaperDraggedIntoTheRoomSwapsWithTheWall()
        {
            // The Wall_03 gift appears in the bar as the button home_02_wallpaper_01.
            Play play = Room(null, HomeItemTag.Wall_03);
            // Dropped on the bar, the wallpaper changes nothing, and the wall stays Wall_01.
            play.Do("drag button/home_02_wallpaper_01 " + Bar, "wait 2");
            Assert.Equal(HomeItemTag.Wall_01, HomeControlBg.Instance.CurWallTag);

            // Dropped in the room, the wallpaper becomes the wall and a clone of it is made. The
            // old Wall_01 comes back to the bar as home_01_wallpaper_01, and the swap counts once
            // in HomeGiftUsed.
            play.Do("drag button/home_02_wallpaper_01 " + Left, "wait 2");
            Assert.Equal(HomeItemTag.Wall_03, HomeControlBg.Instance.CurWallTag);
            Assert.NotNull(Find("home_02_wallpaper_01(Clone)"));
            Assert.NotNull(Find("button/home_01_wallpaper_01"));
            Assert.Equal(1, Record.HomeGiftUsed);
        }

        [Fact]
        public void DraggingEmptySpacePansTheCameraAFlickCoastsAndSceneCheckResetsIt()
        {
            // 80 pixels in a third of a second: 1 unit of drag, then the flick coasts about 0.5.
            Play play = Room().Do("drag 640,440 560,440", "wait 2");
            // Starting from x 0, the 80-pixel drag to the left moves the camera 1, and the coast
            // adds 0.5, ending at -1.5.
            Assert.Equal(-1.5f, Camera.main.transform.position.x, 1);

            // Right to Left is a drag from 432 to 280 over empty floor, since nothing is placed.
            // It moves the camera on from -1.5 to -2.4.
            play.Do("drag " + Right + " " + Left, "wait 2");
            Assert.Equal(-2.4f, Camera.main.transform.position.x, 1);

            // Scene_Check resets the camera's local position to (0, 1.04, 7.48).
            play.Do("click Scene_Check");
            Assert.Equal(new Vector3(0, 1.04f, 7.48f), Camera.main.transform.localPosition);

            // Over the wall as well.
            play.Do("drag 900,650 100,650", "wait 2");
            // An 800-pixel drag over the wall ends at the same -2.4, even though it is ten times
            // longer than the first drag.
            Assert.Equal(-2.4f, Camera.main.transform.position.x, 1);
        }

        [Fact]
        public void AnItemDraggedToTheScreenEdgeScrollsTheRoom()
        {
            // The sofa is held at screen x 100, near the left edge. The room scrolls the opposite
            // way from a pan, taking the camera above world x 1.
            Play play = Room(null, HomeItemTag.Home_01_Sofa).Do("drag button/home_01_sofa_01 100,440 2");
            Assert.True(Camera.main.transform.position.x > 1f);
        }

        [Fact]
        public void LeavingTheRoomWritesItsScreenshot()
        {
            // The shadow is checked at once, before any wait, because it is hidden only while the
            // picture is taken.
            Play play = Room().Do("click Scene_Back");
            // The shadow hidden for the picture is shown again.
            Assert.True(Pet.Shadow.gameObject.activeSelf);
            play.Do("wait 5");
            // After five seconds the picture is in the temporary cache. The map's Home tile shows
            // a file with this name, as the tile test in the map tests sets up.
            Assert.True(File.Exists(Path.Combine(Application.temporaryCachePath, "HomeScreenShot_1.png")));
        }

        /// <summary>
        /// One wish played: the bubble tapped, its item dragged from the hand onto the pet, and
        /// the pet's clip played to the end (the longest is 5.6 s).
        /// </summary>
        static Play Wish(Play play)
        {
            // Plays one wish on the given Play and returns it, so the result can be passed
            // straight to Open.
            return play.Do("click Prompt_Bubble", "wait 1", "drag PlayItem player(Clone)", "wait 7");
        }

        static Play Open(Play play)
        {
            // Clicks the box three times, then allows three seconds for its item to join the bar.
            return play.Do("click GiftBox", "click GiftBox", "click GiftBox", "wait 3");
        }

        static CCCharacterControl Pet
        {
            // The current pet is the main character under the game controller's
            // CCCharacterManager. The tests read its shadow, position and CharacterID.
            get { return GameMainController.Instance.GetComponentInChildren<CCCharacterManager>().MainCharacter; }
        }

        [Fact]
        public void AWishPlayedWithThePetFillsTheBarAndGivesAGiftBox()
        {
            Play play = Room();
            // A fresh room shows the touch guide, and the bubble's screen y lies between 0 and
            // 768.
            Assert.True(play.Printed("[guide] touch"));
            Assert.InRange(HostGame.ScreenPosition(Find("Prompt_Bubble")).y, 0, 768);

            // After the wish the room is no longer in play, a GiftBox waits, and
            // UB_HomePromptGuide is saved.
            Wish(play);
            Assert.True(play.Printed("[analytics] Home_completed"));
            Assert.NotNull(Find("GiftBox"));
            Assert.False(HomeControlPlay.InPlay);
            Assert.True(Record.GetBool("UB_HomePromptGuide"));
        }

        [Fact]
        public void AGiftBoxOpensOnTheThirdTapAndItsItemJoinsTheBar()
        {
            // The wish is played without a fixed wait. The loop polls every 0.1 s, up to 100 times
            // (10 s), until the GiftBox appears.
            Play play = Room().Do("click Prompt_Bubble", "wait 1", "drag PlayItem player(Clone)");
            for (int i = 0; i < 100 && Find("GiftBox") == null; i++)
                play.Do("wait 0.1");
            // The box's item, Home_01_Rocker, is already in the saved bar data before the box is
            // opened.
            Assert.Contains("Home_01_Rocker", Record.GetString("HomeData_Button"));

            // Three clicks, one right away and two after a second, print only two Gift_Tap lines.
            play.Do("click GiftBox", "wait 1", "click GiftBox", "click GiftBox");
            Assert.Equal(2, play.Lines.FindAll(l => l.StartsWith("[analytics] Gift_Tap")).Count);
            // This further click opens the box: the opened count becomes 1 and the rocker button
            // appears in the bar.
            play.Do("click GiftBox", "wait 3");
            Assert.True(play.Printed("[analytics] Gift_Opened {Count: 1}"));
            Assert.NotNull(Find("button/home_01_rocker_01"));
            Assert.True(Record.GetBool("Home_Gift_Guide"));
            Assert.True(play.Printed("[guide] finger (0.6, 0.6, 0.0) -> (3.0, 4.4, 0.0)"));
        }

        [Fact]
        public void AGiftBoxGivesANewPetOnceTheBarHoldsFourItems()
        {
            // The two seeded items plus what the wish adds make the box give the pet Character_3.
            // The pet is saved in HomeData_Character and shown as a pet button.
            Play play = Open(Wish(Room(null, HomeItemTag.Home_01_Sofa, HomeItemTag.Home_01_Chair)));

            Assert.Contains("Character_3", Record.GetString("HomeData_Character"));
            Assert.NotNull(Find("Home_Button_Character(Clone)"));
        }

        [Fact]
        public void TheFourthWishAsksARewardedVideoForItsGift()
        {
            Play play = Room();
            // Three full wishes are played, each with its box opened, before the fourth bubble is
            // tapped.
            for (int i = 0; i < 3; i++)
                Open(Wish(play));
            Assert.NotNull(Find("Gift"));

            play.Do("click Prompt_Bubble", "wait 1");
            // The fourth bubble asks for a rewarded video under home_RV_RequestKey while a GiftBox
            // is shown.
            Assert.True(play.Printed("[ad] rewarded video home_RV_RequestKey"));
            Assert.NotNull(Find("GiftBox"));
        }

        [Fact]
        public void WithAllItemsOwnedTheFourthWishGivesItsGiftAtOnce()
        {
            // Sets the AllItems product quantity to 1 in the inventory model, reached through the
            // first context's injection binder, before any wish is played.
            Play play = Room();
            ((strange.extensions.context.impl.CrossContext)strange.extensions.context.impl.Context.firstContext).injectionBinder
                .GetInstance<TabTale.InventoryStateModel>().SetQuantity(StoreData.Instance.GetProductKey(GameProductID.AllItems), 1);
            for (int i = 0; i < 3; i++)
                Open(Wish(play));

            play.Do("click Prompt_Bubble", "wait 1");
            // With AllItems owned, no rewarded-video line of any kind is printed, and the box is
            // there at once.
            Assert.False(play.Printed("[ad] rewarded video"));
            Assert.NotNull(Find("GiftBox"));
        }

        [Fact]
        public void APetButtonDraggedIntoTheRoomSwitchesPets()
        {
            Play play = Room(null, GameCharacterID.Character_2);
            // A drag that ends on the bar is no switch: the pet stays Character_1 and the scene
            // stays in Play.
            play.Do("drag Home_Button_Character(Clone) " + OnTheBar("Home_Button_Character(Clone)"), "wait 3");
            Assert.Equal(GameCharacterID.Character_1, GameData.CurCharaterID);
            Assert.Equal(SceneStatus.Play, GameMainController.SceneStaus);

            // Dropped at Left, the button switches the pet to Character_2. The six seconds cover
            // one pet leaving and the other arriving.
            play.Do("drag Home_Button_Character(Clone) " + Left, "wait 6");
            Assert.Equal(GameCharacterID.Character_2, GameData.CurCharaterID);
            Assert.Equal(GameCharacterID.Character_2, Pet.CharacterID);
            // FindIndex returns -1 for a missing line. Requiring outAt to be at least 0 and each
            // index to exceed the one before proves all three clips were printed, in the order
            // home_out, party_01_prepare, home_in.
            int outAt = play.Lines.FindIndex(l => l.Contains(": home_out"));
            int prepareAt = play.Lines.FindIndex(l => l.Contains(": party_01_prepare"));
            Assert.True(0 <= outAt && outAt < prepareAt && prepareAt < play.Lines.FindIndex(l => l.Contains(": home_in")));
        }

        [Fact]
        public void APetSwitchedWhileTheIdleWaitRunsEntersInView()
        {
            Play play = Room(null, GameCharacterID.Character_2);
            // Starts the idle wait by hand so that its 3 s run out during the switch below.
            Get<HomeControlCharacter>("HomeControlCharacter").WaitToMove();
            // The wait ends (3 s) while the new pet is parked off-screen for its prepare clip.
            play.Do("wait 1.25", "drag Home_Button_Character(Clone) " + Left, "wait 5");
            Assert.Equal(GameCharacterID.Character_2, Pet.CharacterID);
            Assert.Equal(Camera.main.transform.position.x, Pet.transform.position.x, 1);
        }

        [Fact]
        public void TappingTheGuidePetWhileItPeeksInSwitchesToIt()
        {
            Play play = Room();
            // Polls every 0.1 s for up to 40 s until one of the other pets appears. The ?? keeps
            // the first one found. If none appears, guide stays null and GetComponent throws.
            GameObject guide = null;
            for (int i = 0; i < 400 && guide == null; i++)
            {
                play.Do("wait 0.1");
                foreach (string pet in new[] { "Character_2", "Character_3", "Character_4" })
                    guide = guide ?? Find(pet);
            }
            // Taps the screen point of the centre of the guide's collider.
            play.Do("tap " + Screen(guide.GetComponent<Collider>().bounds.center), "wait 5");

            Assert.Equal(guide.name, GameData.CurCharaterID.ToString());
            // The switch enters the room again, so the Home scene line is printed twice.
            Assert.Equal(2, play.Lines.FindAll(l => l == "[scene] Home").Count);
            Assert.Equal(GameData.CurCharaterID, Pet.CharacterID);
        }

        [Fact]
        public void GuidesStoppedAndStartedAgainPeekInAgain()
        {
            Play play = Room();
            HomeControlGuide guides = Get<HomeControlGuide>("HomeControlGuide");
            // Even after a stop and a fresh start, a guide still peeks in within 31 s, shown by
            // its home_tianboli clip.
            guides.StopGuide();
            guides.StartGuide();
            play.Lines.Clear();
            play.Do("wait 31");
            Assert.True(play.Printed(": home_tianboli"));
        }

        [Fact]
        public void TappingThePetReactsWithThePartTapped()
        {
            Play play = Room();
            // Each tap is 0.2 to the left of the pet's origin and 0.5 along z, at heights 1.7, 0.8
            // and 0.2, with three seconds between taps.
            foreach (float y in new[] { 1.7f, 0.8f, 0.2f })
                play.Do("tap " + Screen(Pet.transform.position + new Vector3(-0.2f, y, 0.5f)), "wait 3");
            // IndexOf gives -1 for a missing line, so the chain proves that the head, body and
            // foot clips were all printed, in that order.
            int head = play.Lines.IndexOf("[anim] player(Clone): hit_head"), body = play.Lines.IndexOf("[anim] player(Clone): touch");
            Assert.True(0 <= head && head < body && body < play.Lines.IndexOf("[anim] player(Clone): hit_foot_l"));
        }

        [Fact]
        public void ADraggedPetFollowsTheFloorAndWalksBackIntoView()
        {
            // Screen x 1000 is right of the middle, so it maps to a negative world x. The pet
            // follows the drag with home_move and stops at -3.41.
            Play play = Room().Do("drag player(Clone) 1000,538", "wait 1");
            Assert.True(play.Printed("[anim] player(Clone): home_move"));
            Assert.Equal(-3.41f, Pet.transform.position.x, 2);

            // Dragging from Left to Right pans the camera toward positive x, away from the pet.
            // The pet then walks back to a world x above -3.
            play.Do("drag " + Left + " " + Right, "wait 5");
            Assert.True(play.Printed("[anim] player(Clone): walk"));
            Assert.True(Pet.transform.position.x > -3f);
        }

        [Fact]
        public void EachItemOfAPetIsTheGiftOfOneScene()
        {
            new Play();
            // Substring(10) cuts the ten letters of "Character_", so Character_2 gives the prefix
            // Home_02_. Every tag with that prefix must have a gift scene for that pet.
            foreach (GameCharacterID pet in new[] { GameCharacterID.Character_1, GameCharacterID.Character_2, GameCharacterID.Character_3, GameCharacterID.Character_4 })
            {
                GameData.CurCharaterID = pet;
                foreach (HomeItemTag tag in Enum.GetValues(typeof(HomeItemTag)))
                    if (tag.ToString().StartsWith("Home_0" + pet.ToString().Substring(10) + "_"))
                        Assert.NotEqual(GameSceneID.None, HomeData.Instance.GetGiftSceneID(tag));
            }
            // The gift scene depends on the current pet, so the pet is set before each lookup.
            GameData.CurCharaterID = GameCharacterID.Character_2;
            Assert.Equal(GameSceneID.Clinic, HomeData.Instance.GetGiftSceneID(HomeItemTag.Home_02_Clock));
            GameData.CurCharaterID = GameCharacterID.Character_1;
            Assert.Equal(GameSceneID.HomePlay, HomeData.Instance.GetGiftSceneID(HomeItemTag.Home_01_Stacker));
            // For Character_1, Dart is at index 1 in HomeData's order, which is the order the bar
            // buttons follow.
            Assert.Equal(1, HomeData.Instance.GetIndex(HomeItemTag.Home_01_Dart));
        }

        [Fact]
        public void APetGrabbedWhileItWalksKeepsItsDragClipAndStaysWhereItIsDropped()
        {
            Play play = Room();
            // MoveTo(-2) starts a walk, and the pet is grabbed half a second into it.
            Get<HomeControlCharacter>("HomeControlCharacter").MoveTo(-2);
            play.Do("wait 0.5");
            play.Lines.Clear();
            play.Do("drag player(Clone) 1000,538");
            // The last anim line for the pet must be home_move, so the walk clip does not replace
            // the drag clip.
            Assert.Equal("[anim] player(Clone): home_move", play.Lines.FindLast(l => l.StartsWith("[anim] player(Clone)")));

            // Four seconds later the pet is still at -3.41, so the walk to -2 does not resume.
            play.Do("wait 4");
            Assert.Equal(-3.41f, Pet.transform.position.x, 2);
        }

        [Fact]
        public void AFinishedActivityLeavesAGiftButtonThatEntersItsScene()
        {
            // Leaves the room, sends back, and enters HomePlay. Ten S key presses and 30 s there
            // finish the activity before the game returns home.
            Play play = Room().Do("click Scene_Back", "wait 6", "back", "wait 1", "click HomePlay", "wait 5");
            for (int i = 0; i < 10; i++)
                play.Do("key S");
            play.Do("wait 30", "click Home", "wait 5");
            // The finished activity is saved as a gift in HomeData_Gift.
            Assert.Contains("HomePlay", Record.GetString("HomeData_Gift"));

            // Clicking the gift button enters HomePlay, and the gift is removed from the saved
            // gifts.
            play.Do("click Home_Button_Gift(Clone)", "wait 5");
            Assert.Equal(GameSceneID.HomePlay, GameData.Instance.CurSceneID);
            // Used up: the gift no longer waits in the room's bar.
            Assert.DoesNotContain("HomePlay", Record.GetString("HomeData_Gift"));
        }
    }
}
