using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Job 2: the title's start (news pop-ups, then stage select) and its unlock code.</summary>
    public class TitleTests : GameTest
    {
        const string ResultDialog = "ui_000024_InputUnlockKeyResultDialog(Clone)";

        [Fact]
        public void Start_shows_the_news_by_priority_then_opens_stage_select()
        {
            GameServer.AddInformation(2, "http://news.example/2");
            GameServer.AddInformation(1, "http://news.example/1");
            StartToTitle();

            Press("TITLE_START");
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
        public void An_unlock_code_gets_the_servers_answer()
        {
            StartToTitle();
            string friend = GameServer.GetUser("", "")[1];

            Assert.Equal("connecting_invalid.png", Send("NOSUCHKEY"));
            Assert.Equal("connecting_yours.png", Send(GameData.UnlockKey));
            Assert.False(GameData.IsSubmitedKey);
            Assert.Equal("connecting_youdidit.png", Send(friend));
            Assert.True(GameData.IsSubmitedKey);
            Assert.Equal("connecting_used.png", Send(friend));
            Assert.Empty(Engine.Exceptions);
        }

        // Types the code, sends it, reads the result's picture and closes the result with a tap.
        static string Send(string code)
        {
            Press("TITLE_CODE_INPUT");
            TypeText(code);
            Press("TITLE_CODE_SEND");
            Assert.True(Engine.RunUntil(() => GameObject.Find(ResultDialog) != null));
            string picture = GameObject.Find(ResultDialog).GetComponent<SpriteRenderer>().sprite.name;
            Press("TITLE_RESULT_DIALOG");
            Assert.Null(GameObject.Find(ResultDialog));
            return picture;
        }
    }
}
