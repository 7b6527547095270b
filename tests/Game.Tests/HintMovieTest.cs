using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The hint of a question: a rewarded video, then the movie downloaded, decoded, played; the hint is watched.</summary>
    public class HintMovieTest : GameTest
    {
        [Fact]
        public void A_watched_video_brings_the_hint_movie_and_marks_the_question()
        {
            SavedProgress(1);
            StartToTitle();
            OpenStage(0);
            PlayQuestion(0);
            var videos = SingletonScript<RewardVideoManagerScript>.Instance;
            int played = Handheld.PlayedMovies.Count;

            // every third reset the hint button plays its "scale"
            var hintButton = GameObject.Find("GAME_HINT").GetComponent<Animator>();
            for (int i = 0; i < 3; i++) Press("GAME_RESET");
            Assert.True(hintButton.GetCurrentAnimatorStateInfo(0).IsName("scale"));

            Press("GAME_HINT");
            var dialog = GameObject.Find("ui_000060_HintDialogCanvas(Clone)");
            Assert.NotNull(dialog);
            Click(dialog.transform.Find("BlackBG/DialogRoot/YesButton").gameObject);
            var hints = SingletonScript<HintMovieManagerScript>.Instance;
            Assert.True(Engine.RunUntil(() => GameData.CheckHintWatchFlag(20), 400));

            Assert.Equal(1, videos.PlayCount);
            Assert.Null(GameObject.Find("ui_000060_HintDialogCanvas(Clone)"));
            // The movie of question 21 of "Stage 1", named by the HMAC-MD5 of the stage's label, decoded into the cache and played.
            string name;
            using (var md5 = new HMACMD5(Encoding.UTF8.GetBytes("YOUR_HMAC_KEY")))
                name = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes("Stage 1")).Select(b => b.ToString("x2"))) + "_21";
            Assert.Contains("static/movie/hint/" + name + ".bin", Assets.Served);
            Assert.Equal(new[] { "file://" + Application.temporaryCachePath + "/" + name }, Handheld.PlayedMovies.Skip(played));
            Assert.False(File.Exists(Path.Combine(Application.temporaryCachePath, name)));       // the cache is emptied after playing
            Assert.Equal(HintMovieManagerScript.HINT_MOVE_STATE.WAIT, hints.GetState());
            Assert.True(SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode);

            // Watched: saved, and the next hint plays at once, with no video.
            GameData.Load();
            Assert.True(GameData.CheckHintWatchFlag(20));
            Engine.Frames(2);
            Press("GAME_HINT");
            Assert.Null(GameObject.Find("ui_000060_HintDialogCanvas(Clone)"));
            Assert.True(Engine.RunUntil(() => Handheld.PlayedMovies.Count == played + 2, 400));
            Assert.Equal(1, videos.PlayCount);
            Assert.Empty(Engine.Exceptions);
        }
    }
}
