/*
 * Plays the sing room and the party scene through Play scripts, feeding the sing room a test
 * microphone with Microphone.SetSamples. The tests check scene status, the printed animation,
 * sound, music, ad and analytics lines, and counts of scene objects. Enter starts a new session
 * and can grant one product beforehand, so the locked and unlocked forms of a scene can both be
 * entered. LitVolumeLights and ActivePets read scene state directly by material name and by
 * CCCharacterControl components under the scene root.
 */
using System;
using System.Linq;
using TabTale.Zenmenia;
using Host;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class SingPartyTests
    {
        static void Buy(GameProductID id)
        {
            // This sets the product's inventory quantity to one directly and skips billing
            // altogether.
            GameMainController.Instance.m_Inventory.SetQuantity(StoreData.Instance.GetProductKey(id), 1);
        }

        static Play Enter(GameSceneID scene, GameProductID bought = GameProductID.None)
        {
            Play play = new Play().Do("wait 1");
            // The product is granted after the startup wait and before EnterScene, so the scene
            // already finds it owned when it is entered.
            if (bought != GameProductID.None)
                Buy(bought);
            GameMainController.EnterScene(scene);
            return play.Do("wait 4");
        }

        static float[] Voice(float seconds)
        {
            // One constant sample of 0.5 per tick at 44100 per second, with the count truncated:
            // Voice(1.5f) gives 66150 samples.
            return Enumerable.Repeat(0.5f, (int)(44100 * seconds)).ToArray();
        }

        static int LitVolumeLights()
        {
            // A light counts as lit when the first shared material on its renderer is named
            // "EffectOn"; callers compare this count against one taken earlier.
            return UnityEngine.Object.FindObjectsOfType<VolumeEffect>().Count(v => v.GetComponent<Renderer>().sharedMaterials[0].name == "EffectOn");
        }

        static int ActivePets()
        {
            // Without includeInactive, only active pets are counted, which is why the party test
            // further down passes true to count all four.
            return GameMainController.SceneManagerRoot.GetComponentsInChildren<CCCharacterControl>().Length;
        }

        [Fact]
        public void TheSingRoomRepeatsEachTakeInAHighVoice()
        {
            Play play = Enter(GameSceneID.Singroom, GameProductID.Sing);
            // The count taken before any voice is the quiet level that the next check compares
            // against.
            int quiet = LitVolumeLights();

            Microphone.SetSamples(Voice(1.5f));
            play.Do("wait 1");
            // Sound on the microphone switches the scene to Using and starts the listen animation.
            Assert.Equal(SceneStatus.Using, GameMainController.SceneStaus);
            Assert.True(play.Printed("[anim] player(Clone): sing_listen_start"));
            Assert.True(LitVolumeLights() > quiet);

            play.Do("wait 1.5");
            AudioSource voice = GameMainController.SceneManagerRoot.GetComponent<AudioSource>();
            float[] take = new float[voice.clip.samples];
            voice.clip.GetData(take, 0);
            Assert.True(play.Printed("[sound] tom"));
            // The take plays back at pitch 1.5.
            Assert.Equal(1.5f, voice.pitch);
            // The input samples of 0.5 come back in the clip with a peak of 5 (ten times as loud),
            // checked to three decimal places.
            Assert.Equal(5f, take.Max(), 3);
            Assert.True(play.Printed("[anim] player(Clone): sing_listen_end"));

            play.Do("wait 3");
            // After playback the scene returns to Play and the clip is cleared, ready for the next
            // take.
            Assert.Equal(SceneStatus.Play, GameMainController.SceneStaus);
            Assert.Null(voice.clip);
            Microphone.SetSamples(Voice(1.5f));
            play.Do("wait 1");
            // A second voice input starts a second listen, so the room keeps repeating takes with
            // no exception printed.
            Assert.Equal(2, play.Lines.Count(l => l.Contains("sing_listen_start")));
            Assert.DoesNotContain(play.Lines, l => l.StartsWith("[exception]"));
        }

        [Fact]
        public void LeavingTheSingRoomEndsTheMicrophone()
        {
            Play play = Enter(GameSceneID.Singroom, GameProductID.Sing);
            // The microphone is recording from the moment the room is entered, and leaving for
            // HomeSelect stops it.
            Assert.True(Microphone.IsRecording(null));
            play.Do("back", "wait 3");
            Assert.Equal("HomeSelect", Application.loadedLevelName);
            Assert.False(Microphone.IsRecording(null));
        }

        [Fact]
        public void TheLockedSingRoomWaitsUnderTheLockPopup()
        {
            Play play = Enter(GameSceneID.Singroom);
            Microphone.SetSamples(Voice(1.5f));
            // Without the Sing product, the room stays in Play under the lock popup, and the voice
            // input starts no listen.
            play.Do("wait 2");

            Assert.True(play.Printed("[popup] Panel_SceneLock"));
            Assert.False(play.Printed("sing_listen_start"));
            Assert.Equal(SceneStatus.Play, GameMainController.SceneStaus);
        }

        [Fact]
        public void EachTabListsItsSixItemsAndAnItemRebuildsItsPart()
        {
            Play play = Enter(GameSceneID.Party).Do("click Floor", "wait 2");
            Transform grid = HostGame.Find("Grid").transform;
            // The Floor tab's grid holds six items, and the sixth shows the sprite
            // party_home_2_06.
            Assert.Equal(6, grid.childCount);
            Assert.Equal("party_home_2_06", grid.GetChild(5).GetComponentInChildren<UnityEngine.UI.Image>().sprite.name);

            // The trailing 3 picks the third object of that name; the chosen floor replaces
            // party_floor_01, and a Finish button and the first progression event appear.
            play.Do("click party_item(Clone) 3", "wait 1");
            Assert.NotNull(HostGame.Find("party_floor_03(Clone)"));
            Assert.Null(HostGame.Find("party_floor_01"));
            Assert.NotNull(HostGame.Find("Finish"));
            Assert.True(play.Printed("[analytics] PartyDesign_Progrssion {Party_Design: 1}"));

            play.Do("click party_item(Clone) 5", "wait 1", "click Music", "wait 2", "click party_item(Clone) 3", "wait 1");
            Assert.NotNull(HostGame.Find("party_floor_05(Clone)"));
            // Changing the floor again and picking a music track still leaves only one
            // "Party_Design: 1" line.
            Assert.Single(play.Lines.FindAll(l => l.Contains("Progrssion {Party_Design: 1}")));
            Assert.True(play.Printed("[music] party_music_3"));

            // The balloons' list is longer than the screen: a drag along it scrolls it up.
            play.Do("click Ballon", "wait 2");
            GameObject last = HostGame.Find("Grid").transform.GetChild(5).gameObject;
            float before = HostGame.ScreenPosition(last).y;
            play.Do("drag party_item(Clone) 826,768", "wait 1");
            // The last item has to rise by more than 70 pixels for the drag to count as a scroll.
            Assert.True(HostGame.ScreenPosition(last).y > before + 70);
        }

        [Fact]
        public void TheSixthFinishedCategoryCompletesTheDesign()
        {
            Play play = Enter(GameSceneID.Party);
            // Each PartyCategory value is used as the name of its tab, and the third item of each
            // tab is chosen.
            foreach (PartyCategory category in Enum.GetValues(typeof(PartyCategory)))
                play.Do("click " + category, "wait 2", "click party_item(Clone) 3", "wait 1");

            Assert.True(play.Printed("[analytics] PartyDesign_Progrssion {Party_Design: 5}"));
            // The fifth finished category logs progression 5, and the sixth logs
            // PartyDesign_Completed exactly once, with 6.
            Assert.Single(play.Lines.FindAll(l => l.Contains("PartyDesign_Completed")));
            Assert.True(play.Printed("PartyDesign_Completed {Party_Design: 6"));
        }

        [Fact]
        public void StartingThePartyBringsTheGuestsAndTheBellTurnsTheCamera()
        {
            Play play = Enter(GameSceneID.Party, GameProductID.Party).Do("click Party_Start", "wait 1");

            // With the Party product owned, starting moves the camera to party_camera and switches
            // the party status to Dance.
            Assert.True(play.Printed("[anim] CameraPos: party_camera"));
            Assert.Equal(PartyStatus.Dance, PartySceneManager.partyStatus);
            Assert.Null(HostGame.Find("PartyUI"));
            Assert.NotNull(HostGame.Find("PartyPlay"));
            Assert.NotNull(HostGame.Find("SceneLight"));
            // includeInactive is true, so all four pets are counted, whether or not they have come
            // in.
            CCCharacterControl[] pets = GameMainController.SceneManagerRoot.GetComponentsInChildren<CCCharacterControl>(true);
            Assert.Equal(4, pets.Length);
            // The camera looks at the row of pets: each is on screen, and a ray through the host hits it.
            foreach (Vector2 point in pets.Select(pet => HostGame.ScreenPosition(pet.gameObject)))
                Assert.True(point.x >= 0 && point.x <= Screen.width && point.y >= 0 && point.y <= Screen.height);
            RaycastHit hit;
            // A ray through the first pet's screen point hits that pet first, so nothing in front
            // of it blocks touches.
            Assert.True(Physics.Raycast(Camera.main.ScreenPointToRay(HostGame.ScreenPosition(pets[0].gameObject)), out hit) && hit.transform == pets[0].transform);
            Assert.True(GameMainController.Instance.GetTouchEnable());
            Assert.True(play.Printed("[analytics] PartyDance_Entry {State: Unlocked, Count: 1}"));

            // The first ring turns the camera to party_camera_init and the second turns it back,
            // so the last camera line ends on party_camera.
            play.Do("click Party_Bell", "click Party_Bell");
            Assert.True(play.Printed("[anim] CameraPos: party_camera_init"));
            Assert.EndsWith("CameraPos: party_camera", play.Lines.Last(l => l.StartsWith("[anim] CameraPos")));
            Assert.DoesNotContain(play.Lines, l => l.StartsWith("[exception]"));
        }

        [Fact]
        public void AGuestButtonBringsItsPetInAndOut()
        {
            Play play = Enter(GameSceneID.Party).Do("click Party_Start", "wait 1");
            // After the start, only one pet is active.
            Assert.Equal(1, ActivePets());

            play.Do("click Character_2");
            Assert.Equal(2, ActivePets());
            Assert.True(HostGame.Find("Character_2").transform.Find("Selected").gameObject.activeSelf);
            Assert.True(play.Printed("[analytics] Party_Puppies_Enter {Count: 2}"));

            // The second click sends guest 2 away, and clicking Character_1 takes away the
            // remaining pet, which leaves none active and no Selected marker.
            play.Do("click Character_2", "click Character_1", "wait 2");
            Assert.Equal(0, ActivePets());
            Assert.Null(HostGame.Find("Selected"));
        }

        [Fact]
        public void ThePetsKeepTheirIdleClipsUntilTheDanceAndThenEachDancesItsOwn()
        {
            Play play = Enter(GameSceneID.Party).Do("wait 2");
            // Before the start, pets play only standby or pose clips.
            Assert.DoesNotContain(play.Lines, l => l.Contains("party_dance_"));
            Assert.Contains(play.Lines, l => l.StartsWith("[anim] player(Clone): standby_") || l.StartsWith("[anim] player(Clone): pose_"));

            play.Do("click Party_Start", "wait 3");
            // After the start, the dance clip plays at least twice within the wait.
            Assert.True(play.Lines.Count(l => l == "[anim] player(Clone): party_dance_01") >= 2);
        }

        [Fact]
        public void AGuestComesInWithItsClipJoinsTheDanceAndLeavesWithItsClip()
        {
            Play play = Enter(GameSceneID.Party).Do("click Party_Start", "wait 1", "click Character_3", "wait 2");
            int comeIn = play.Lines.IndexOf("[anim] player(Clone): party_doorbell_03_in");
            Assert.True(comeIn >= 0);
            // The guest's dance clip comes after its doorbell entry clip.
            Assert.Contains("[anim] player(Clone): party_dance_03", play.Lines.Skip(comeIn));

            play.Do("click Character_3");
            Assert.Equal("[anim] player(Clone): party_doorbell_03_out", play.Lines.Last(l => l.Contains("party_doorbell_03")));
            // A leaving guest stays active while its exit clip plays and is gone after 1.5 waits.
            Assert.Equal(2, ActivePets());
            play.Do("wait 1.5");
            Assert.Equal(1, ActivePets());
        }

        [Fact]
        public void AFreePlayItemPlaysItsParticleAndSound()
        {
            Play play = Enter(GameSceneID.Party).Do("click Party_Start", "wait 1", "click Party_Bubble");

            // Party_Bubble needs no video and plays both its particle and sound 6.02.
            Assert.True(play.Printed("[sound] 6.02"));
            Assert.NotNull(HostGame.Find("Particle_bubble_01(Clone)"));
            Assert.True(play.Printed("[analytics] Party_Items_Used {Item: Party_Bubble}"));
        }

        [Fact]
        public void LockedPartyItemsAskForAVideoFirst()
        {
            Play play = Enter(GameSceneID.Party).Do("click Floor", "wait 2", "click party_item(Clone) 2", "wait 1");
            // The first click on a locked item plays a video and applies nothing, and the second
            // click applies the item.
            Assert.True(play.Printed("[ad] rewarded video Floor_index_2"));
            Assert.Null(HostGame.Find("party_floor_02(Clone)"));
            play.Do("click party_item(Clone) 2", "wait 1");
            Assert.NotNull(HostGame.Find("party_floor_02(Clone)"));

            play.Do("click Party_Start", "wait 1", "click Party_Caidai");
            // The Party_Caidai play item follows the same rule: a video first, then its particle
            // and sound on the next click.
            Assert.True(play.Printed("[ad] rewarded video Party_Caidai"));
            Assert.Null(HostGame.Find("CongratulationParticleParent(Clone)"));
            play.Do("click Party_Caidai");
            Assert.NotNull(HostGame.Find("CongratulationParticleParent(Clone)"));
            Assert.True(play.Printed("[sound] 6.01"));
        }

        [Fact]
        public void EnteringTheFreePartyRestartsItsTimerAndItLocksAfterTheVisit()
        {
            Play play = Enter(GameSceneID.Party);

            DateTime time = DateTime.Parse(GameMainController.Instance.gameRecord.GetString("DailyPresentTime"));
            // A free entry sets DailyPresentTime between 5.9 and 6 hours ahead and logs the party
            // as unlocked.
            Assert.InRange((time - DateTime.Now).TotalHours, 5.9, 6);
            Assert.True(play.Printed("[analytics] Party_Scene_Unlocked {unlocked: unlocked}"));
            Assert.False(play.Printed("[popup] Panel_SceneLock"));
            Assert.False(GameMainController.Instance.IsSceneLocked(GameSceneID.Party));

            GameMainController.EnterScene(GameSceneID.Map);
            play.Do("wait 4");
            // After a return to the map, the party is locked again.
            Assert.True(GameMainController.Instance.IsSceneLocked(GameSceneID.Party));
        }

        [Fact]
        public void TheLockedPartyWaitsUnderTheLockPopupAndABuyKeepsTheTimer()
        {
            Play play = new Play().Do("wait 1");
            // Starting the daily present timer before entering makes the party locked on entry.
            GameData.Instance.SetDailyPresentStartTime();
            string time = GameMainController.Instance.gameRecord.GetString("DailyPresentTime");
            GameMainController.EnterScene(GameSceneID.Party);
            play.Do("wait 4");

            Assert.True(play.Printed("[popup] Panel_SceneLock"));
            Assert.False(PartySceneManager.tempReleaseState);

            Buy(GameProductID.Party);
            play.Do("wait 2");
            Assert.True(PartySceneManager.tempReleaseState);
            // Buying Party under the lock popup sets tempReleaseState and leaves the stored timer
            // string unchanged.
            Assert.Equal(time, GameMainController.Instance.gameRecord.GetString("DailyPresentTime"));
        }
    }
}
