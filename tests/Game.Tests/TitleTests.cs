/*
 * Presses the title's start button against a seeded game server and follows the news pop-ups it
 * opens, read off the log, until stage select appears. One test first sets the server's app
 * version to the app's own version, and then no news reaches the log. The last test only checks
 * that no Input or Send object can be found on the title.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The title's start (news pop-ups, then stage select); its code entry stays hidden.</summary>
    public class TitleTests : GameTest
    {
        [Fact]
        public void Start_shows_the_news_by_priority_then_opens_stage_select()
        {
            // The seed file is read from the test output folder and given the asset base URL.
            GameServer.Seed(System.IO.Path.Combine(System.AppContext.BaseDirectory, "GameServer.seed.json"), Assets.BaseUrl);
            StartToTitle();

            Press("TITLE_START");
            // Each news item shows up as its URL written to the log; the second appears only after
            // the first is closed, and the layer stays TITLE between them.
            Assert.True(Engine.RunUntil(() => Log.Contains("http://news.example/1")));
            Press("CloseButton");
            Assert.True(Engine.RunUntil(() => Log.Contains("http://news.example/2")));
            Assert.Equal("TITLE", Scenes.ActiveLayer());
            Press("CloseButton");

            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "STAGE_SELECT"));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void In_review_mode_start_shows_no_news()
        {
            GameServer.AddInformation(1, "http://news.example/1");
            GameServer.SetAppVersion("google", "", Application.version);
            StartToTitle();

            Press("TITLE_START");

            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "STAGE_SELECT"));
            Assert.DoesNotContain("http://news.example/1", Log);
        }

        [Fact]
        public void The_title_hides_its_code_entry()
        {
            StartToTitle();
            Assert.Null(Find("Input"));
            Assert.Null(Find("Send"));
        }
    }
}
