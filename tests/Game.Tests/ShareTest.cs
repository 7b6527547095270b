using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Sharing: a clear's result posted to Twitter (with the screenshot), LINE and the share sheet, with the
    /// text the game builds; each post counts toward the page that opens after five of them (UnlockTests opens it).
    /// </summary>
    public class ShareTest : GameTest
    {
        [Fact]
        public void A_clear_is_tweeted_with_its_screenshot_sent_to_line_and_shared_and_each_post_is_counted()
        {
            // Posts is static and outlives a test, so it is emptied before counting.
            SNSManager.Posts.Clear();
            // Nine saved clears, so that clearing the tenth question reaches the result screen.
            SavedProgress(9);
            StartToTitle();
            ClearTheTenthQuestion();

            // The screenshot taken at the clear goes with the tweet and to the share sheet.
            string screenshot = SingletonScript<UtilityManagerScript>.Instance.GetScreenShotPath;
            Assert.True(File.Exists(screenshot));

            Press("RESULT_TWEET");
            Assert.True(Engine.RunUntil(() => SNSManager.Posts.Count == 1));
            var tweet = SNSManager.Posts[0];
            Assert.Equal("twitter", tweet.Service);
            // The text is a quote line, the stage and question line, a blank line, and a link that
            // differs by service (/tw, /line, /more); only the tweet carries the hashtag.
            Assert.Equal("“I did it !!”\nstage1 Q.30\n\nhttp://share.example/tw\n #lanviviaQ", tweet.Text);
            Assert.Equal(File.ReadAllBytes(screenshot), tweet.Image);
            // Input is back on once the tweet is done.
            Assert.False(InputManagerScript.Instance.IsInvalidMode);

            Press("RESULT_LINE");
            Press("RESULT_MORE");
            Assert.Equal(new[] { "twitter", "line", "share" }, SNSManager.Posts.Select(p => p.Service));
            Assert.Equal("“I did it !!”\nstage1 Q.30\n\nhttp://share.example/line", SNSManager.Posts[1].Text);
            Assert.Equal("“I did it !!”\nstage1 Q.30\n\nhttp://share.example/more", SNSManager.Posts[2].Text);
            // The tweet carries the image bytes, while the share sheet gets the file path.
            Assert.Equal(screenshot, SNSManager.Posts[2].ImagePath);

            // Each post is counted (the fifth opens a page that asks for five).
            Assert.Equal(3, PlayerPrefs.GetInt("SNSShareCount"));
            Press("RESULT_LINE");
            Assert.Equal(4, PlayerPrefs.GetInt("SNSShareCount"));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
