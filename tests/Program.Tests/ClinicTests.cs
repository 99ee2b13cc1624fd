/*
 * Exercises the clinic scene tool by tool: each test boots through Play, can buy the clinic and
 * mark tools finished through the shared singletons, enters the scene and drives it with drags,
 * taps and keys. Progress is read from the GameProcessBarManager found in the scene, completion
 * from GameData.Instance for the current scene, and feedback from printed sound, anim and popup
 * lines. The Clinic helper records finished tools and the purchase before calling EnterScene, so
 * the scene starts with them in place. The eight tools are the thermometer, tweezers, heart rate
 * and spray on page one, and the injection, pill, X-ray and magnifier on page two.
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
    public class ClinicTests
    {
        /// <summary>
        /// Boots and, with the clinic bought by the test's own call, enters it as the map does.
        /// </summary>
        static Play Clinic(bool bought = true, params GameItemID[] finished)
        {
            // The Play constructor alone is enough here: GameData and the binder are used before
            // any wait.
            Play play = new Play();
            // Finished tools go into the clinic's process data before entry, so the scene starts
            // with them done.
            foreach (GameItemID id in finished)
                GameData.Instance.GetSceneProcessData(GameSceneID.Clinic).AddItem(id);
            if (bought)
                Buy();
            GameMainController.EnterScene(GameSceneID.Clinic);
            // Two seconds let the scene open before the test's own commands run.
            return play.Do("wait 2");
        }

        /// <summary>
        /// Owning the clinic is one unit of its product key in the inventory model.
        /// </summary>
        static void Buy()
        {
            ((CrossContext)Context.firstContext).injectionBinder.GetInstance<InventoryStateModel>()
                .SetQuantity(StoreData.Instance.GetProductKey(GameProductID.Clinic), 1);
        }

        static bool Done(GameItemID id)
        {
            // This reads the current scene's record, so it only gives clinic results while the
            // clinic is the current scene.
            return GameData.Instance.GetCurSceneItemFinish(id);
        }

        static GameProcessBarManager Bar
        {
            // The bar is searched for on each read rather than kept, so it follows whatever scene
            // is loaded.
            get { return Object.FindObjectOfType<GameProcessBarManager>(); }
        }

        static T Get<T>(string name) where T : Component
        {
            return HostGame.Find(name).GetComponent<T>();
        }

        static void OnScreen(string name)
        {
            // The object's screen point must lie within 0 to Screen.width and 0 to Screen.height,
            // so it is drawn on the screen.
            Vector2 pos = HostGame.ScreenPosition(HostGame.Find(name));
            Assert.InRange(pos.x, 0, Screen.width);
            Assert.InRange(pos.y, 0, Screen.height);
        }

        [Fact]
        public void ToolStarsFillTheBarAndAFullBarSendsTheGiftThenTheMap()
        {
            Play play = new Play();
            Buy();
            // The clinic is bought first, then reached the way a player reaches it: cover, map,
            // clinic tile.
            play.Do("wait 1", "click Scene_Back", "wait 6", "click Clinic", "wait 4");
            Assert.True(play.Printed("[scene] Clinic"));

            // One thermometer use is worth 8 of 100 points: after twelve seconds the label reads
            // 8/100 and the fill is 8/100 = 0.08, checked to three decimal places.
            play.Do("drag Clinic_Temp player(Clone)", "wait 12");
            Assert.Equal("8/100", Get<Text>("label_Value").text);
            Assert.Equal(0.08f, Get<Image>("slider").fillAmount, 3);

            // Ten S keys drop ten stars, enough to top up the bar.
            play.Do("key S", "key S", "key S", "key S", "key S", "key S", "key S", "key S", "key S", "key S");
            // The stars land as they come (within 8 s each, at random values), then the bar completes.
            for (int i = 0; i < 60 && GameMainController.SceneStaus != SceneStatus.Complete; i++)
                play.Do("wait 0.5");
            Assert.Equal("100/100", Get<Text>("label_Value").text);
            Assert.True(play.Printed("Clinic_completed"));
            Assert.True(play.Printed("[anim] player(Clone): hospital_win"));
            Assert.True(play.Printed("[sound] 1.12"));
            Assert.NotNull(HostGame.Find("scene_gift_canvas(Clone)"));
            Assert.Equal(SceneStatus.Complete, GameMainController.SceneStaus);
            // Completion is also stored in PlayerPrefs under Clinic_Finish_Status.
            Assert.Equal(1, PlayerPrefs.GetInt("Clinic_Finish_Status"));
            // Five seconds after the gift, the game is back at HomeSelect.
            play.Do("wait 5");
            Assert.Equal("HomeSelect", Application.loadedLevelName);
        }

        [Fact]
        public void LeavingTheClinicKeepsItsBarFinishedToolsAndFallingStars()
        {
            // Back is pressed three seconds in, while the thermometer's star is still on its way.
            Play play = Clinic().Do("drag Clinic_Temp player(Clone)", "wait 3", "back", "wait 3");
            Assert.Equal("HomeSelect", Application.loadedLevelName);

            GameMainController.EnterScene(GameSceneID.Clinic);
            play.Do("wait 2");
            Assert.True(Get<ClinicItemThermometer>("Clinic_Temp").hasFinished);
            Assert.Null(HostGame.Find("Clinic_Temp_Target"));
            // The star left falling still counts: nine seconds after re-entry the bar holds its 8.
            play.Do("wait 9");
            Assert.Equal(8, Bar.StatusValue);
        }

        [Fact]
        public void AFallingStarTakesATapOnlyOnceItHasLanded()
        {
            // At 0.23 s the star has come onto the screen but is still dropping.
            Play play = Clinic().Do("key S", "wait 0.23");
            OnScreen("MoveStar(Clone)");
            // A tap while the star is still dropping is ignored: 0.8 s later there is no 1.07
            // sound and the bar is still 0.
            play.Do("click MoveStar(Clone)", "wait 0.8");
            Assert.False(play.Printed("[sound] 1.07"));
            Assert.Equal(0, Bar.StatusValue);

            // Once the star has landed a tap takes it: one star adds 4 to 7 points, and JumpScore
            // shows that value with a plus sign.
            play.Do("click MoveStar(Clone)", "wait 0.7");
            Assert.True(play.Printed("[sound] 1.07"));
            Assert.InRange(Bar.StatusValue, 4, 7);
            Assert.Equal("+" + Bar.StatusValue, HostGame.Find("JumpScore(Clone)").GetComponentInChildren<Text>().text);
        }

        [Fact]
        public void TheChecklistShowsFinishedToolsAndTheirShare()
        {
            // One finished tool out of eight gives a fill of 0.125, and 12.5% is shown rounded up
            // as 13%.
            Play play = Clinic().Do("drag Clinic_Temp player(Clone)", "wait 4", "click Scene_Check", "wait 0.5");
            Transform popup = HostGame.Find("clinic_check_popup(Clone)").transform;
            Assert.True(popup.Find("Clinic_Temp").GetComponent<Image>().enabled);
            Assert.False(popup.Find("Clinic_Pill").GetComponent<Image>().enabled);
            Assert.Equal(0.125f, popup.Find("ProcressImage").GetComponent<Image>().fillAmount);
            Assert.Equal("13%", popup.Find("ProcressText").GetComponent<Text>().text);
            // While the popup is up, a click on Scene_Check lands on the popup instead, as the
            // host reports.
            play.Do("click Scene_Check");
            Assert.True(play.Printed("[host] Scene_Check is covered by clinic_check_popup(Clone)"));
            play.Do("click Popup_Close", "wait 1");
            Assert.Null(HostGame.Find("clinic_check_popup(Clone)"));
        }

        [Fact]
        public void TappingThePatientPlaysTheTouchClipOnlyInPlay()
        {
            // In the Play state, tapping the patient plays hospital_dianji.
            Play play = Clinic().Do("tap player(Clone)");
            Assert.True(play.Printed("[anim] player(Clone): hospital_dianji"));

            // Lines is cleared so the check below only sees what the tap printed while a tool was
            // in use.
            play.Lines.Clear();
            play.Do("drag Clinic_Temp player(Clone)", "tap player(Clone)");
            // The drag leaves the scene in Using, and a tap in that state plays no touch clip.
            Assert.Equal(SceneStatus.Using, GameMainController.SceneStaus);
            Assert.False(play.Printed("hospital_dianji"));
        }

        [Fact]
        public void GridButtonsPageTheToolsAndAFinishedPageTurnsItself()
        {
            // Grid_Next blocks touch during the page turn and gives it back within 0.4 s; page two
            // sits at y 1058 and page one at y 280, 778 apart.
            Play play = Clinic(true, GameItemID.Clinic_Clip, GameItemID.Clinic_Heart, GameItemID.Clinic_Spary).Do("click Grid_Next");
            Assert.False(GameMainController.Instance.GetTouchEnable());
            play.Do("wait 0.4");
            Assert.True(GameMainController.Instance.GetTouchEnable());
            Assert.Equal(1058f, HostGame.Find("UIGrid").transform.localPosition.y);
            play.Do("click Grid_Prev", "wait 0.4");
            Assert.Equal(280f, HostGame.Find("UIGrid").transform.localPosition.y);

            // Three of page one's four were done; the fourth turns the page a second later.
            play.Do("drag Clinic_Temp player(Clone)", "wait 3");
            Assert.True(Done(GameItemID.Clinic_Temp));
            play.Do("wait 1");
            Assert.Equal(1058f, HostGame.Find("UIGrid").transform.localPosition.y);
        }

        [Fact]
        public void TweezersCarryEachThornToThePlateAndAThornLetGoGoesBack()
        {
            // Picking a thorn holds the tweezers at (0, 140, 0) and plays 5.01, but the thorn
            // stays in place and 5.02 waits for the plate.
            Play play = Clinic().Do("drag Clinic_Clip thron_001", "wait 1");
            Assert.True(HostGame.Find("Clinic_Clip").transform.localPosition == new Vector3(0, 140, 0));
            Assert.True(play.Printed("[sound] 5.01"));
            Assert.NotNull(HostGame.Find("thron_001"));
            Assert.False(play.Printed("[sound] 5.02"));

            // Three trips to the Plate finish the tool: the patient shows both pain clips, 5.02
            // plays, thron_003 is gone and Thorn3 exists, then the smile clip follows.
            play.Do("drag Clinic_Clip Plate", "wait 1", "drag Clinic_Clip Plate", "wait 1", "drag Clinic_Clip Plate", "wait 1");
            Assert.True(play.Printed("[anim] player(Clone): hospital_pain01"));
            Assert.True(play.Printed("[anim] player(Clone): hospital_pain02"));
            Assert.True(play.Printed("[sound] 5.02"));
            Assert.Null(HostGame.Find("thron_003"));
            Assert.NotNull(HostGame.Find("Thorn3"));
            Assert.True(Done(GameItemID.Clinic_Clip));
            Assert.True(play.Printed("[anim] player(Clone): hospital_smile"));
        }

        [Fact]
        public void ThePlateSlidesBackOutOfViewOnceAThornIsOnIt()
        {
            Play play = Clinic();
            // The plate is driven through its own methods, without the tweezers.
            ClinicPlateManager plate = Get<ClinicPlateManager>("Plate");
            plate.ShowPlate();
            play.Do("wait 0.5");
            plate.ShowThorn(GameItemChildID.thron_001);
            play.Do("wait 1");
            // A second after a thorn is shown on it, the plate is at x = -180.
            Assert.Equal(-180f, plate.transform.localPosition.x);
        }

        [Fact]
        public void TheSprayClearsThreeSpots()
        {
            // Two cleared spots still leave the spray unfinished; the third finishes it, with one
            // 1.09 sound for each spot, three in all.
            Play play = Clinic().Do("drag Clinic_Spary Scary_001 1.5", "wait 4", "drag Clinic_Spary Scary_002 1.5", "wait 4");
            Assert.Null(HostGame.Find("Scary_001"));
            Assert.False(Done(GameItemID.Clinic_Spary));

            play.Do("drag Clinic_Spary Scary_003 1.5");
            Assert.Null(HostGame.Find("clinic_scary003(Clone)"));
            Assert.Equal(3, play.Lines.FindAll(l => l.StartsWith("[sound] 1.09")).Count);
            Assert.True(Done(GameItemID.Clinic_Spary));
        }

        [Fact]
        public void TheThermometerFillsOnThePatientAndGoesBackUnfinishedElsewhere()
        {
            Play play = Clinic();
            Transform tool = HostGame.Find("Clinic_Temp").transform;
            // The tool's start position is kept to check where it returns after a miss.
            Vector3 home = tool.position;
            // Dropped on another tool, the thermometer goes back to where it started, upright, and
            // stays unfinished.
            play.Do("drag Clinic_Temp Clinic_Clip", "wait 2");
            Assert.False(Done(GameItemID.Clinic_Temp));
            Assert.Equal(home, tool.position);
            Assert.Equal(0f, tool.eulerAngles.z);

            // On the patient it plays 5.13 at once but finishes later: not at 0.5 s, done by 2.5
            // s, with its bar at least 0.8 full and 1.08 played.
            play.Do("drag Clinic_Temp player(Clone)", "wait 0.5");
            Assert.True(play.Printed("[sound] 5.13"));
            Assert.False(Done(GameItemID.Clinic_Temp));
            play.Do("wait 2");
            Assert.True(Done(GameItemID.Clinic_Temp));
            Assert.True(tool.Find("Thermometer/Bar").GetComponent<Image>().fillAmount >= 0.8f);
            Assert.True(play.Printed("[sound] 1.08"));
        }

        [Fact]
        public void TheHeartRatePlaysItsSequenceThenFinishes()
        {
            // The heart rate is not done at 2 s; by 4 s it has played 5.05 twice and is finished.
            Play play = Clinic().Do("drag Clinic_Heart player(Clone)", "wait 2");
            Assert.False(Done(GameItemID.Clinic_Heart));
            play.Do("wait 2");
            Assert.Equal(2, play.Lines.FindAll(l => l.StartsWith("[sound] 5.05")).Count);
            Assert.True(Done(GameItemID.Clinic_Heart));
        }

        [Fact]
        public void TheInjectionDrainsThenFinishes()
        {
            // The injection, like the pill, X-ray and magnifier below, is on page two, so the grid
            // is turned first and given 0.5 s; after two more seconds the Potion fill is below
            // 0.2.
            Play play = Clinic().Do("click Grid_Next", "wait 0.5", "drag Clinic_Inject player(Clone)");
            Assert.True(play.Printed("[anim] player(Clone): hospital_pain01"));
            Assert.True(play.Printed("[sound] 5.04"));
            play.Do("wait 2");
            Assert.True(Done(GameItemID.Clinic_Inject));
            Assert.True(HostGame.Find("Potion").GetComponent<Image>().fillAmount < 0.2f);
        }

        [Fact]
        public void ThePillIsEatenThenFinishes()
        {
            Play play = Clinic().Do("click Grid_Next", "wait 0.5", "drag Clinic_Pill player(Clone)");
            Assert.True(play.Printed("[anim] player(Clone): hospital_chiyao"));
            // The Pill object is gone as soon as the eating clip starts, and the tool finishes two
            // seconds later.
            Assert.Null(HostGame.Find("Pill"));
            play.Do("wait 2");
            Assert.True(Done(GameItemID.Clinic_Pill));
        }

        [Fact]
        public void TheXrayFindsABoneAndThreeBonesInPlaceFinishItButClosingDoesNot()
        {
            // The first use finds a bone and opens RepairBone00, and closing that popup leaves the
            // tool unfinished.
            Play play = Clinic().Do("click Grid_Next", "wait 0.5", "drag Clinic_Xray player(Clone)", "wait 3");
            Assert.True(play.Printed("[sound] 5.08"));
            Assert.True(play.Printed("[popup] RepairBone00"));
            play.Do("click Popup_Close", "wait 1");
            Assert.False(Done(GameItemID.Clinic_Xray));

            // A second use and three bones dropped on their slots finish the tool with 5.12 and
            // remove the bones.
            play.Do("drag Clinic_Xray player(Clone)", "wait 3",
                "drag Xray_001 Xray_001_Slot", "drag Xray_002 Xray_002_Slot", "drag Xray_003 Xray_003_Slot", "wait 1");
            Assert.True(play.Printed("[sound] 5.12"));
            Assert.True(Done(GameItemID.Clinic_Xray));
            Assert.Null(HostGame.Find("Xray_001"));
        }

        [Fact]
        public void TheMagnifierFindsTheGermAndFiveWormsFinishItButFewerDoNot()
        {
            Play play = Clinic().Do("click Grid_Next", "wait 0.5", "drag Clinic_Zoom player(Clone)");
            Assert.True(play.Printed("[popup] findworm_pupup"));
            // The worms wander at random and a found one stays drawn, so each tap first sets them
            // apart, as a finger picks the one it sees.
            System.Action<int> tapWorm = n =>
            {
                // Worm i goes to x = -300 + 100·i, which gives -200, -100, 0, 100 and 200: one
                // row, a hundred apart.
                for (int i = 1; i <= 5; i++)
                    HostGame.Find("findworm_pupup(Clone)").transform.Find("Worm" + i).localPosition = new Vector3(-300 + 100 * i, 0, 0);
                play.Do("click Worm" + n);
            };
            play.Do("wait 0.5");
            // Worm1 is tapped twice, so five taps find only four worms and give four 5.10 sounds.
            foreach (int n in new[] { 1, 1, 2, 3, 4 })
                tapWorm(n);
            play.Do("click Popup_Close", "wait 1");
            Assert.Equal(4, play.Lines.FindAll(l => l.StartsWith("[sound] 5.10")).Count);
            // Four of five worms are not enough: the tool stays unfinished and its image still
            // shows.
            Assert.False(Done(GameItemID.Clinic_Zoom));
            Assert.True(HostGame.Find("Clinic_Zoom").GetComponent<Image>().enabled);

            // When the popup reopens, the found worms stay found, so Worm5 is the one left; it
            // moves within a second and stays on screen, and tapping it finishes the tool and
            // removes clinic_doudou(Clone).
            play.Do("drag Clinic_Zoom player(Clone)", "wait 0.5");
            Transform worm = HostGame.Find("Worm5").transform;
            Vector3 from = worm.localPosition;
            play.Do("wait 1");
            Assert.NotEqual(from, worm.localPosition);
            OnScreen("Worm5");
            tapWorm(5);
            play.Do("wait 1");
            Assert.True(Done(GameItemID.Clinic_Zoom));
            Assert.Null(HostGame.Find("clinic_doudou(Clone)"));
        }
    }
}
