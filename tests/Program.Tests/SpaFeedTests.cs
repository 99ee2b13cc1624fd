/*
 * Plays the spa and feeding scenes end to end through scripted Play commands such as wait, drag,
 * click and tap, then checks the printed log lines, the scene objects found by name and the game's
 * data. Start boots the game with a one-second wait. Spa and Feed build on it by entering their
 * scene and waiting three seconds, so every test begins from a fresh Play. Use repeats a drag of a
 * tool onto a target, each followed by a wait for the tool's return. Finished, Stock and Traces
 * read the current scene's progress, the item counts and the spa overlay state that the assertions
 * compare.
 */
using System.Linq;
using strange.extensions.context.impl;
using TabTale;
using TabTale.Zenmenia;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Program.Tests
{
    public class SpaFeedTests
    {
        /// <summary>
        /// Every scene helper starts here, so each test begins with a new Play that has already run
        /// one second.
        /// </summary>
        static Play Start()
        {
            return new Play().Do("wait 1");
        }

        /// <summary>
        /// Enters the spa; bought marks the Spa product owned by this test's own call (billing never
        /// sells it).
        /// </summary>
        static Play Spa(bool bought = true)
        {
            Play play = Start();
            // The inventory model is taken from the first context's injection binder, and the Spa
            // product's key gets quantity 1 before the scene is entered, so the scene finds it
            // owned.
            if (bought)
                ((CrossContext)Context.firstContext).injectionBinder.GetInstance<InventoryStateModel>().SetQuantity(StoreData.Instance.GetProductKey(GameProductID.Spa), 1);
            GameMainController.EnterScene(GameSceneID.Spa);
            return play.Do("wait 3");
        }

        static Play Feed()
        {
            Play play = Start();
            GameMainController.EnterScene(GameSceneID.Feed);
            return play.Do("wait 3");
        }

        /// <summary>
        /// Drags the tool to the target the given number of times, letting it glide back each time.
        /// </summary>
        static void Use(Play play, string tool, string target, int times = 1, int back = 3)
        {
            // Each pass is one drag plus its own wait; with times 5 and back 2 the tool is dragged
            // five times and ten seconds of waiting pass in all.
            for (int i = 0; i < times; i++)
                play.Do("drag " + tool + " " + target, "wait " + back);
        }

        static bool Finished(GameItemID id)
        {
            // Reads the finish flag for the item in whatever scene is current, so it only means
            // something after Spa or Feed has entered its scene.
            return GameData.Instance.GetCurSceneItemFinish(id);
        }

        static SpaWaterTracescontrol Traces
        {
            // Looked up anew on every read rather than cached, so each assertion sees the overlay
            // of the scene loaded at that moment.
            get { return Object.FindObjectOfType<SpaWaterTracescontrol>(); }
        }

        static int Stock(string food)
        {
            return GameData.Instance.GetItemCount(food);
        }

        static void OnScreen(string name)
        {
            // Passes when the object's screen position lies inside 0 to Screen.width and 0 to
            // Screen.height; used after paging the food grid to show the item is now visible.
            Vector2 pos = HostGame.ScreenPosition(HostGame.Find(name));
            Assert.InRange(pos.x, 0, Screen.width);
            Assert.InRange(pos.y, 0, Screen.height);
        }

        [Fact]
        public void TheBrushKnocksOffThreeLeavesAndFinishesWithItsStars()
        {
            // The top leaf first: the brush comes down from above and cleans the first leaf it meets.
            Play play = Spa();
            Use(play, "spa_brush", "SPA_Leaf_04(Clone)");
            // After two of the three leaves the second is gone but the brush must not yet be
            // finished.
            Use(play, "spa_brush", "SPA_Leaf_02(Clone)");

            Assert.Null(HostGame.Find("SPA_Leaf_02(Clone)"));
            Assert.False(Finished(GameItemID.spa_brush));
            Use(play, "spa_brush", "SPA_Leaf_03(Clone)");
            // The nine-second wait gives the finish effects time to appear before the star, bar
            // and sound checks run.
            play.Do("wait 9");

            Assert.Null(HostGame.Find("SPA_Leaf_03(Clone)"));
            // One sound line per leaf, so exactly three log lines must begin with that prefix.
            Assert.Equal(3, play.Lines.Count(l => l.StartsWith("[sound] 4.01")));
            Assert.True(Finished(GameItemID.spa_brush));
            Assert.NotNull(HostGame.Find("SPAFinsishStar(Clone)"));
            // The brush alone moves the progress bar to 16.
            Assert.Equal(16, Object.FindObjectOfType<GameProcessBarManager>().StatusValue);
        }

        [Fact]
        public void TheSoapLathersTheSpotsAndFinishesWithThreeLeft()
        {
            Play play = Spa();
            Assert.Equal(1f, Traces.stainMatAlpha);
            // The soap waits five seconds to glide back, longer than the default three.
            Use(play, "spa_soap", "Spot_1", back: 5);

            // Each lathered spot lowers stainMatAlpha by 0.2: 1 before, 0.8 after Spot_1, 0.6
            // after Spot_2, compared to three decimals.
            Assert.Equal(0.8f, Traces.stainMatAlpha, 3);
            Assert.False(Finished(GameItemID.spa_soap));
            Use(play, "spa_soap", "Spot_2", back: 5);

            Assert.True(play.Printed("[sound] 4.02"));
            Assert.Equal(0.6f, Traces.stainMatAlpha, 3);
            Assert.True(Finished(GameItemID.spa_soap));
            // Soap alone leaves the water overlay dry at 0 while the head's first material becomes
            // the traces material.
            Assert.Equal(0f, Traces.waterMatAlpha);
            Assert.StartsWith("spa_water_traces", GameObject.FindWithTag("Head_Model").GetComponent<SkinnedMeshRenderer>().sharedMaterials[0].name);
            // Under the overlay the body keeps its own material, not the head's.
            Assert.NotSame(GameObject.FindWithTag("Head_Model").GetComponent<SkinnedMeshRenderer>().sharedMaterials[1],
                GameObject.FindWithTag("Body_Model").GetComponent<SkinnedMeshRenderer>().sharedMaterials[1]);
        }

        [Fact]
        public void TappingThePetPlaysTheSpaTouchClip()
        {
            Play play = Spa().Do("tap player(Clone)");
            Assert.True(play.Printed("[anim] player(Clone): spa_dianji"));
        }

        [Fact]
        public void TheNozzleRinsesTheFoamAndWetsThePetOnlyAfterTheSoap()
        {
            Play play = Spa();
            // The nozzle on the pet before any soap plays both clips but leaves waterMatAlpha at
            // 0.
            Use(play, "spa_nozzle", "player(Clone)", back: 2);

            Assert.True(play.Printed("[anim] player(Clone): spa_xizao"));
            Assert.True(play.Printed("[anim] player(Clone): spa_shuaitou"));
            Assert.Equal(0f, Traces.waterMatAlpha);
            Use(play, "spa_soap", "Spot_1", back: 5);
            Use(play, "spa_soap", "Spot_2", back: 5);
            // Rinsing the foam at Spot_1 comes first, and no popup may appear after it.
            Use(play, "spa_nozzle", "Spot_1", back: 6);

            Assert.Null(HostGame.Find("popup"));
            // Four passes on the pet are not enough; the fifth finishes the nozzle and brings
            // waterMatAlpha to at least 1.
            Use(play, "spa_nozzle", "player(Clone)", 4, back: 2);
            Assert.False(Finished(GameItemID.spa_nozzle));
            Use(play, "spa_nozzle", "player(Clone)", back: 2);

            Assert.True(Traces.waterMatAlpha >= 1f);
            Assert.True(Finished(GameItemID.spa_nozzle));
        }

        [Fact]
        public void TheFiveToolsInOrderFillTheBarToTheWinTheGiftAndTheMap()
        {
            Play play = Spa();
            // The towel used before any washing does not finish it.
            Use(play, "spa_towel", "player(Clone)");
            Assert.False(Finished(GameItemID.spa_towel));

            Use(play, "spa_brush", "SPA_Leaf_04(Clone)");
            Use(play, "spa_brush", "SPA_Leaf_02(Clone)");
            Use(play, "spa_brush", "SPA_Leaf_03(Clone)");
            Use(play, "spa_soap", "Spot_1", back: 5);
            Use(play, "spa_soap", "Spot_2", back: 5);
            Use(play, "spa_nozzle", "Spot_1", back: 6);
            Use(play, "spa_nozzle", "player(Clone)", 5, back: 2);
            Assert.True(Finished(GameItemID.spa_nozzle));
            // The wetness is captured so the towel's effect can be measured against it.
            float wet = Traces.waterMatAlpha;
            Use(play, "spa_towel", "player(Clone)", 10);

            // Ten towel passes lower waterMatAlpha by exactly 1 from the captured value without
            // finishing; the eleventh finishes and leaves it under 0.1.
            Assert.Equal(wet - 1f, Traces.waterMatAlpha, 3);
            Assert.False(Finished(GameItemID.spa_towel));
            Use(play, "spa_towel", "player(Clone)");
            Assert.True(Finished(GameItemID.spa_towel));
            Assert.True(Traces.waterMatAlpha < 0.1f);
            Use(play, "spa_perfume", "player(Clone)", 5);

            Assert.False(Finished(GameItemID.spa_perfume));
            Use(play, "spa_perfume", "player(Clone)");
            Assert.True(Finished(GameItemID.spa_perfume));
            play.Do("wait 10");

            // After all five tools the bar is full at 100 and the spa's scene count is 1.
            Assert.Equal(100, Object.FindObjectOfType<GameProcessBarManager>().StatusValue);
            Assert.Equal(1, SceneCountData.Instance.Get(GameSceneID.Spa));
            // IndexOf returns -1 when the line is missing, so win > 0 also proves the start clip
            // was printed, and the loop clip must come after it.
            int win = play.Lines.IndexOf("[anim] player(Clone): spa_shengli_start");
            Assert.True(win > 0 && play.Lines.IndexOf("[anim] player(Clone): spa_shengli_loop") > win);
            Assert.NotNull(HostGame.Find("scene_gift_canvas(Clone)"));
            play.Do("wait 5");
            Assert.True(play.Printed("[scene] HomeSelect"));
        }

        [Fact]
        public void FeedingLikedAndDislikedFoodsShowsTheClipsAddsStarsAndSavesTheLowerStock()
        {
            Play play = Feed();
            // Feed_004 starts with stock 1, so one feed empties it and its label shows 0.
            play.Do("drag Feed_004 player(Clone)", "wait 2");

            Assert.True(play.Printed("[anim] player(Clone): feed_03"));
            Assert.Equal(0, Stock("Feed_004"));
            Assert.Equal("0", HostGame.Find("Feed_004").GetComponentInChildren<Text>().text);
            // Grid_Next pages the food grid; OnScreen then confirms Feed_008 is visible before it
            // is dragged.
            play.Do("click Grid_Next", "wait 0.5");
            OnScreen("Feed_008");
            play.Do("drag Feed_008 player(Clone)", "wait 12");

            Assert.Contains(play.Lines, l => l.StartsWith("[anim] player(Clone): feed_buxihuan_0"));
            Assert.Equal(0, Stock("Feed_008"));
            // Feed_010's label reads 99+ rather than a plain count.
            Assert.Equal("99+", HostGame.Find("Feed_010").GetComponentInChildren<Text>().text);
            Assert.Equal(26, Object.FindObjectOfType<GameProcessBarManager>().StatusValue);
            play.Quit();

            // A new Play built from the quitting Play's Data restarts the game, so these reads
            // check the stock kept across the restart: Feed_004 stays 0 and the untouched Feed_005
            // stays 1.
            new Play(play.Data).Do("wait 1");
            Assert.Equal(0, Stock("Feed_004"));
            Assert.Equal(1, Stock("Feed_005"));
        }

        [Fact]
        public void AFoodOutOfReachIsNotEatenAndOneOutOfStockOffersTheVideoThatRestocksIt()
        {
            Play play = Feed();
            // Dropping Feed_005 on another food rather than on the pet leaves its stock at 1.
            play.Do("drag Feed_005 Feed_004", "wait 3");

            Assert.Equal(1, Stock("Feed_005"));
            // The second drag of the now empty Feed_004 plays no eating clip but prints a rewarded
            // video line, after which its stock is 1 again.
            play.Do("drag Feed_004 player(Clone)", "wait 2", "drag Feed_004 player(Clone)", "wait 2");

            Assert.Single(play.Lines, "[anim] player(Clone): feed_03");
            Assert.True(play.Printed("[ad] rewarded video Feed_004"));
            Assert.Equal(1, Stock("Feed_004"));
        }

        [Fact]
        public void AFullBarPlaysTheFeedWinThenTheGiftAndTheMap()
        {
            Play play = Feed();
            // Feed_004 and Feed_005 are fed from the first page, then the grid is paged before
            // Feed_006, Feed_008 and Feed_010.
            play.Do("drag Feed_004 player(Clone)", "wait 2", "drag Feed_005 player(Clone)", "wait 2", "click Grid_Next", "wait 0.5");
            foreach (string food in new[] { "Feed_006", "Feed_008", "Feed_010" })
                play.Do("drag " + food + " player(Clone)", "wait 2");
            // Three more Feed_010 drags, each after a two-second wait, fill the bar; the
            // thirteen-second wait lets the win clips, gift and map follow.
            for (int i = 0; i < 3; i++)
                play.Do("wait 2", "drag Feed_010 player(Clone)");
            play.Do("wait 13");

            Assert.Equal(1, SceneCountData.Instance.Get(GameSceneID.Feed));
            int win = play.Lines.IndexOf("[anim] player(Clone): feed_xianjie_win");
            Assert.True(win > 0 && play.Lines.IndexOf("[anim] player(Clone): homeplay_win") > win);
            Assert.NotNull(HostGame.Find("scene_gift_canvas(Clone)"));
            play.Do("wait 5");
            Assert.True(play.Printed("[scene] HomeSelect"));
        }

        [Fact]
        public void TheHintBubbleShowsALikedFoodAtTheStartAndAfterADislikedOne()
        {
            Play play = Feed();
            play.Do("click Grid_Next", "wait 0.5", "drag Feed_008 player(Clone)", "wait 2");

            string[] hints = play.Lines.Where(l => l.StartsWith("[prompt] ")).ToArray();
            Assert.Equal(2, hints.Length);
            // Substring(9) drops the nine-character "[prompt] " prefix, leaving the item name that
            // is parsed to a GameItemID and checked as liked.
            Assert.All(hints, h => Assert.True(GameData.Instance.LikeEat((GameItemID)System.Enum.Parse(typeof(GameItemID), h.Substring(9)))));
            Assert.NotNull(HostGame.Find("PromptBubble"));
        }
    }
}
