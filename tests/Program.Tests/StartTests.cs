/*
 * Checks boot and the cover page: a fresh Play shows the cover page, starting data and play status
 * without exceptions, each launch adds one to the stored launch count, and clicking Scene_Back
 * shows the transition before loading OpenAnim.
 */
using TabTale.Zenmenia;
using Host;
using UnityEngine;
using Xunit;

namespace Program.Tests
{
    public class StartTests
    {
        [Fact]
        public void BootBindsTheGameAndPlaysTheCoverPage()
        {
            Play play = new Play().Do("wait 1");

            Assert.True(play.Printed("[scene] CoverPage"));
            Assert.NotNull(GameMainController.Instance.gameRecord);
            Assert.Equal(1, GameData.Instance.GetItemCount("Feed_004"));
            Assert.True(play.Printed("[anim] player(Clone): f"));
            Assert.Equal(SceneStatus.Play, GameMainController.SceneStaus);
            // Any log line starting with [exception] fails the boot check.
            Assert.Empty(play.Lines.FindAll(l => l.StartsWith("[exception]")));
        }

        [Fact]
        public void EachLaunchAddsOneToTheLaunchCount()
        {
            Play first = new Play().Do("wait 1");
            first.Quit();
            Assert.Equal(1, PlayerPrefs.GetInt(PlayerKey.UB_LuanchTimes));

            // Building a Play from the first run's Data counts as a second launch, so the count
            // reaches 2.
            new Play(first.Data).Do("wait 1").Quit();
            Assert.Equal(2, PlayerPrefs.GetInt(PlayerKey.UB_LuanchTimes));
        }

        [Fact]
        public void PlayShowsTheTransitionAndLoadsTheNextScene()
        {
            Play play = new Play().Do("wait 1", "click Scene_Back");

            Assert.True(play.Printed("[analytics] Cover_Page {Clicks: Play}"));
            // The transition object exists right after the click and is gone once the next scene
            // has loaded three seconds later.
            Assert.NotNull(HostGame.Find("UI Scene Transition(Clone)"));
            play.Do("wait 3");
            Assert.True(play.Printed("[scene] OpenAnim"));
            Assert.Null(HostGame.Find("UI Scene Transition(Clone)"));
            Assert.Equal(GameSceneID.OpenAnim, GameData.Instance.CurSceneID);
            Assert.Equal(SceneStatus.Play, GameMainController.SceneStaus);
        }
    }
}
