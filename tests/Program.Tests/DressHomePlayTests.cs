/*
 * Plays the dress-up and home-play scenes the way a player reaches them, from the cover page
 * through the map tile, and checks what the pet wears, the stars on the progress bar and what is
 * saved. Dress choices are read from the pet's CCCharacterDress and from the JSON kept in
 * PlayerPrefs under dress_save. A quit run's Data seeds a new Play to prove those choices last.
 * Home-play tests drag toys onto the pet and follow the printed anim, sound, music and video
 * lines, the scene status and the stars each toy adds.
 */
using TabTale.Zenmenia;
using Host;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class DressHomePlayTests
    {
        /// <summary>
        /// From the cover page through the intro to the map, then into the tile's scene.
        /// </summary>
        static Play Enter(string tile, string data = null)
        {
            // Go_Next steps past the intro, and each wait gives the next screen time to come up
            // before it is clicked.
            return new Play(data).Do("wait 1", "click Scene_Back", "wait 4", "click Go_Next", "wait 4", "click " + tile, "wait 5");
        }

        static CCCharacterControl Pet()
        {
            return Object.FindObjectOfType<CCCharacterManager>().MainCharacter;
        }

        static int Stars()
        {
            return HostGame.Find("GameProcessBarManager").GetComponent<GameProcessBarManager>().StatusValue;
        }

        static string Saved()
        {
            // One entry per character, holding its ID and its worn items, or an empty string when
            // nothing is worn.
            return PlayerPrefs.GetString("dress_save");
        }

        // J42
        [Fact]
        public void ACategoryTabFillsTheListMarksTheWornItemAndShowsColoursOnlyWhereTheyApply()
        {
            // A top is worn first, so the Top tab later has a worn item to mark.
            Play play = Enter("Dress").Do("click top_003", "wait 1", "click Category_Bottom", "wait 1");
            Transform grid = HostGame.Find("Grid").transform;
            Transform bar = HostGame.Find("ColorBar").transform;

            // Bottoms list nine entries with bottom_none first, and glasses list thirteen.
            Assert.Equal(9, grid.childCount);
            Assert.Equal("bottom_none", grid.GetChild(0).name);
            // The colour bar sits at x 120 for bottoms and at 0 for glasses.
            Assert.Equal(120f, bar.localPosition.x);
            play.Do("click Category_Glass", "wait 1");
            Assert.Equal(13, grid.childCount);
            Assert.Equal(new Vector2(160, 650), HostGame.ScreenPosition(HostGame.Find("glass_none")));
            // Dragging glass_005 onto glass_none scrolls the list, and glass_012 then sits at
            // screen y 150.
            play.Do("drag glass_005 glass_none", "wait 1");
            Assert.Equal(150f, HostGame.ScreenPosition(HostGame.Find("glass_012")).y);
            Assert.Equal(0f, bar.localPosition.x);
            play.Do("click Category_Top", "wait 1");
            GameObject worn = HostGame.Find("top_003");
            Assert.True(worn.transform.Find("Selected").gameObject.activeSelf);

            play.Do("click Category_Top", "wait 1");
            // The check uses == rather than Assert.NotNull so that UnityEngine.Object's equality,
            // which treats a destroyed object as null, decides: clicking the open tab again must
            // leave the listed item alive.
            Assert.False(worn == null);
        }

        // J43
        [Fact]
        public void WearingAnItemPutsItOnThePetWithItsLookAndStarsAndItStaysOnNextRun()
        {
            // Eleven seconds cover the effect, the look_dress clip and the stars; one item worn is
            // worth 13 stars.
            Play play = Enter("Dress").Do("click top_003", "wait 11");

            Assert.NotNull(Pet().transform.Find("top_003_color_001(Clone)/Tallenor SkinnedMesh ParticleEffect(Clone)"));
            Assert.True(play.Printed("[sound] 1.10"));
            Assert.True(play.Printed("[anim] player(Clone): look_dress"));
            Assert.Equal(13, Stars());
            // The save lists Character_1 with "Top,1,3": the type, colour 1 and item 3.
            Assert.Contains("{\"ID\":\"Character_1\",\"data\":[\"Top,1,3\"]}", Saved());
            play.Quit();

            new Play(play.Data).Do("wait 1");
            Assert.NotNull(Pet().transform.Find("top_003_color_001(Clone)"));
        }

        [Fact]
        public void ADressAndATopExcludeEachOtherTheWornOneComesOffAndStarsComeOncePerItem()
        {
            // A top, then a dress: the dress takes the top off, so the top's index is 0 and its
            // model is gone.
            Play play = Enter("Dress").Do("click top_003", "wait 1", "click Category_Dress", "wait 1", "click dress_001", "wait 1");
            CCCharacterDress dress = Pet().Dress;

            Assert.Equal(0, dress.GetDressItem(DressType.Top).m_index);
            Assert.Null(Pet().transform.Find("top_003_color_001(Clone)"));
            Assert.NotNull(Pet().transform.Find("dress_001_color_001(Clone)"));
            // Clicking the worn dress again takes it off.
            play.Do("click dress_001", "wait 1");
            Assert.Equal(0, dress.GetDressItem(DressType.Dress).m_index);
            // Wearing it again and then choosing dress_none takes it off and saves empty data;
            // wearing the dress a second time adds no stars, so two items give 13 + 13 = 26.
            play.Do("click dress_001", "wait 1", "click dress_none", "wait 10");
            Assert.Equal(0, dress.GetDressItem(DressType.Dress).m_index);
            Assert.Contains("{\"ID\":\"Character_1\",\"data\":\"\"}", Saved());
            Assert.Equal(26, Stars());
        }

        [Fact]
        public void AHeaddressTakenOffThePetThatStartsWithOneStaysOffOnTheNextRun()
        {
            // Character_3 is set before entering, so the dress scene opens on a pet that already
            // wears a headdress.
            Play play = new Play().Do("wait 1");
            Object.FindObjectOfType<CCCharacterManager>().SetCharacter(GameCharacterID.Character_3);
            GameMainController.EnterScene(GameSceneID.Dress);
            play.Do("wait 5", "click Category_Headdress", "wait 1", "click headdress_none", "wait 10");
            Assert.Contains("{\"ID\":\"Character_3\",\"data\":\"\"}", Saved());
            play.Quit();

            // On the next run the saved empty entry is kept rather than the headdress Character_3
            // started with.
            new Play(play.Data).Do("wait 1");
            Assert.Empty(Object.FindObjectOfType<CCCharacterManager>().GetDressData(GameCharacterID.Character_3));
        }

        // J44
        [Fact]
        public void AColourButtonReloadsTheWornItemInThatColourAndSavesIt()
        {
            // A colour with nothing of the category worn has nothing to recolour.
            Play play = Enter("Dress").Do("click Color_3", "wait 1");
            Assert.False(play.Printed("NullReferenceException"));
            // Recolouring the worn top swaps color_001 for color_003 and saves "Top,3,3".
            play.Do("click top_003", "wait 1", "click Color_3", "wait 1");

            Assert.NotNull(Pet().transform.Find("top_003_color_003(Clone)"));
            Assert.Null(Pet().transform.Find("top_003_color_001(Clone)"));
            Assert.Contains("[\"Top,3,3\"]", Saved());
        }

        [Fact]
        public void LockedColoursOfferTheVideoAndAHiddenColourBarIgnoresClicks()
        {
            // Colour 2 of top 3 is locked: the first click offers the rewarded video
            // Top_index_3_color_2 and leaves colour 1 on, and the second click wears colour 2.
            Play play = Enter("Dress").Do("click top_003", "wait 1", "click Color_2", "wait 1");

            Assert.True(play.Printed("[ad] rewarded video Top_index_3_color_2"));
            Assert.Equal(1, Pet().Dress.GetDressItem(DressType.Top).m_ColorIndex);
            play.Do("click Color_2", "wait 1");
            Assert.Equal(2, Pet().Dress.GetDressItem(DressType.Top).m_ColorIndex);

            // Bottoms hide the colour bar, so Color_3 then changes neither the bottom, still
            // colour 1, nor the top, still colour 2.
            play.Do("click Category_Bottom", "wait 1", "click bottom_001", "wait 1", "click Color_3", "wait 1");
            Assert.Equal(1, Pet().Dress.GetDressItem(DressType.Bottom).m_ColorIndex);
            Assert.Equal(2, Pet().Dress.GetDressItem(DressType.Top).m_ColorIndex);
        }

        // J45
        [Fact]
        public void ASidewaysDragTurnsThePetAndAPinchMovesTheCameraBetweenItsPoints()
        {
            Play play = Enter("Dress");
            Transform pet = Pet().transform;
            // move is the screen distance in x from the pet to the colour bar, which is the length
            // of the sideways drag.
            float move = HostGame.ScreenPosition(HostGame.Find("ColorBar")).x - HostGame.ScreenPosition(pet.gameObject).x;
            Transform camera = Camera.main.transform;

            play.Do("drag player(Clone) ColorBar");
            // The pet turns half a degree per pixel in the opposite direction: a 200-pixel drag
            // gives -100, and +360 then %360 wraps it to 260 degrees.
            Assert.Equal((-0.5f * move + 360f) % 360f, pet.eulerAngles.y, 2);
            // The camera's z moves between 2.41 and 1.63, 0.78 apart: pinch 30 expects 2.41 - 0.78
            // × 0.8 = 1.786, pinch 100 stops at 1.63, and pinch -300 goes back to 2.41.
            play.Do("pinch 30");
            Assert.Equal(2.41f - 0.78f * 0.8f, camera.position.z, 3);
            play.Do("pinch 100");
            Assert.Equal(1.63f, camera.position.z, 3);
            play.Do("pinch -300");
            Assert.Equal(2.41f, camera.position.z, 3);
        }

        [Fact]
        public void DragsThatStartOnTheUiOrGoMostlyUpLeaveThePet()
        {
            // The first drag starts on the colour bar and the second goes from the pet up to
            // 426,700; neither turns the pet from 0.
            Play play = Enter("Dress").Do("drag ColorBar player(Clone)", "drag player(Clone) 426,700");

            Assert.Equal(0f, Pet().transform.eulerAngles.y);
        }

        // J46
        [Fact]
        public void DraggingAToyOntoThePetPlaysItsPropAndClipThenAddsStars()
        {
            // Skate is on the second page, and after the turn it sits at screen (960, 500).
            Play play = Enter("HomePlay").Do("click Grid_Next", "wait 1");
            Assert.Equal(new Vector2(960, 500), HostGame.ScreenPosition(HostGame.Find("Homeplay_Skate")));
            play.Do("drag Homeplay_Skate player(Clone)");

            Assert.True(play.Printed("[anim] player(Clone): homeplay_skate"));
            Assert.NotNull(HostGame.Find("homeplay@skate(Clone)"));
            // While the toy plays the scene is in Using; three seconds later the prop is gone and
            // the smile plays, and ten seconds after that the toy's 13 stars are in and the scene
            // is back in Play.
            Assert.Equal(SceneStatus.Using, GameMainController.SceneStaus);
            play.Do("wait 3");
            Assert.Null(HostGame.Find("homeplay@skate(Clone)"));
            Assert.True(play.Printed("[anim] player(Clone): homeplay_smile"));
            play.Do("wait 10");
            Assert.Equal(13, Stars());
            Assert.Equal(SceneStatus.Play, GameMainController.SceneStaus);
        }

        [Fact]
        public void TheTvComesInWithItsToyAndTheMusicBoxSwitchesTheMusicAndBack()
        {
            Play play = Enter("HomePlay");
            Transform tv = HostGame.Find("TV").transform;
            // The TV rests at x 10000, comes to 0 within 0.3 s of its toy being dragged, and is
            // back at 10000 two seconds later.
            float home = 10000f;
            Assert.True(play.Printed("[video] cocogirl.mp4 play"));

            Assert.Equal(home, tv.localPosition.x);
            play.Do("click Grid_Next", "wait 1", "drag Homeplay_TV player(Clone)", "wait 0.3");
            Assert.Equal(0f, tv.localPosition.x);
            play.Do("wait 2");
            Assert.Equal(home, tv.localPosition.x);

            // The searches start at this index, so lines printed before the music box are skipped.
            int start = play.Lines.Count;
            play.Do("drag Homeplay_Shouyinji player(Clone)", "wait 3");
            int party = play.Lines.FindIndex(start, l => l.StartsWith("[music] party_music_2"));
            Assert.True(party > 0);
            // The scene's own music must come after the party music, so the box switches the music
            // back.
            Assert.True(play.Lines.FindIndex(party, l => l.StartsWith("[music] " + GameAudioData.Instance.GetBgName(GameSceneID.HomePlay))) > party);
        }

        [Fact]
        public void ALockedToyOffersTheVideoThenPlaysItsOwnSteps()
        {
            Play play = Enter("HomePlay");
            Transform penhu = HostGame.Find("Homeplay_Penhu").transform;
            // Its badge sits on it.
            Transform badge = penhu.parent.Find("ItemButtonState(Clone)");
            Assert.True(badge.Find("Free").gameObject.activeSelf);
            // The badge shows Free and is drawn at the toy's own screen position.
            Assert.True(HostGame.ScreenPosition(badge.gameObject) == HostGame.ScreenPosition(penhu.gameObject));
            play.Do("drag Homeplay_Penhu player(Clone)", "wait 1");

            // The first drag of the locked toy only offers the rewarded video; the second plays
            // homeplay_penhu with its particle on the Bip001 Head bone.
            Assert.True(play.Printed("[ad] rewarded video Homeplay_Penhu"));
            Assert.False(play.Printed("homeplay_penhu"));
            play.Do("drag Homeplay_Penhu player(Clone)");
            Assert.True(play.Printed("[anim] player(Clone): homeplay_penhu"));
            Assert.NotNull(HostGame.Find("Bip001 Head").transform.Find("particle_play_shakehead(Clone)"));

            // Juanzhi is clicked before it is dragged; its clip loops three times, then ends with
            // the frog particle.
            play.Do("wait 3", "click Homeplay_Juanzhi", "drag Homeplay_Juanzhi player(Clone)", "wait 6");
            Assert.Equal(3, play.Lines.FindAll(l => l == "[anim] player(Clone): homeplay_juanzhi_loop").Count);
            Assert.True(play.Printed("[anim] player(Clone): homeplay_juanzhi_end"));
            Assert.NotNull(HostGame.Find("particle_frog_01(Clone)"));
        }

        [Fact]
        public void ASecondToyIsIgnoredWhileOnePlays()
        {
            // Shouyinji is dragged while Skate is still playing, so only Skate's clip runs and
            // only its 13 stars are added.
            Play play = Enter("HomePlay").Do("click Grid_Next", "wait 1", "drag Homeplay_Skate player(Clone)", "drag Homeplay_Shouyinji player(Clone)", "wait 12");

            Assert.False(play.Printed("homeplay_shouyinji"));
            Assert.Equal(13, Stars());
        }

        [Fact]
        public void AFullBarPlaysTheWinAndSendsTheGift()
        {
            Play play = Enter("HomePlay");
            // Nine S keys come before the skate's own stars, and thirty seconds let the bar fill
            // and lead to the win clip, the 1.12 sound and HomeSelect.
            for (int i = 0; i < 9; i++)
                play.Do("key S");
            play.Do("click Grid_Next", "wait 1", "drag Homeplay_Skate player(Clone)", "wait 30");

            Assert.True(play.Printed("[anim] player(Clone): homeplay_win"));
            Assert.True(play.Printed("[sound] 1.12"));
            Assert.True(play.Printed("[scene] HomeSelect"));
        }
    }
}
