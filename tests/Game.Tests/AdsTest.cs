using System.Linq;
using jp.co.lanvivia.ad;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Ads: the spots of the shipped ad setting, loaded and shown by the screens that call them (question
    /// select, game, result) and hidden when the player leaves; the side banners of the select screens on a 16:9 screen.
    /// </summary>
    public class AdsTest : GameTest
    {
        public override void Dispose()
        {
            // Tests that change the screen size put back 960x640 here, before the base cleanup, so
            // the size does not leak into the next test.
            Screen.width = 960;
            Screen.height = 640;
            base.Dispose();
        }

        static ViewAd Ad(string spot)
        {
            // Null while the spot has no ad yet; throws if two ads share one spot.
            return Object.FindObjectsOfType<ViewAd>().SingleOrDefault(a => a.SpotIdentifier == spot);
        }

        static bool Shown(string spot)
        {
            var ad = Ad(spot);
            return ad != null && ad.IsLoaded && ad.IsVisible;
        }

        // The banner's frame on screen (pixels, top left origin).
        static Rect Frame(ViewAd ad)
        {
            // Size is in the ad's own units; GetScale turns it into pixels.
            return new Rect(ad.Position.x, ad.Position.y, ad.Size.x * ad.GetScale().x, ad.Size.y * ad.GetScale().y);
        }

        [Fact]
        public void Question_select_game_and_result_show_their_spots_and_hide_them_on_leaving()
        {
            SavedProgress(9);
            StartToTitle();
            OpenStage(0);
            Assert.True(Engine.RunUntil(() => Shown("QuestionSelect_Horizontal_Center")));
            var bottom = Frame(Ad("QuestionSelect_Horizontal_Center"));
            // The bottom banner touches the screen's bottom edge (640) and is centred on 480, half
            // of 960.
            Assert.Equal(640f, bottom.yMax);
            Assert.Equal(480f, bottom.center.x);

            PlayQuestion(9);
            Assert.True(Engine.RunUntil(() => Shown("Q_InGame_Vertical_Left") && Shown("Q_InGame_Vertical_Right")));
            Assert.False(Ad("QuestionSelect_Horizontal_Center").IsVisible);
            // On the 960x640 screen the side ads fill the game's side columns (64 px), the left one below the three buttons.
            var left = Frame(Ad("Q_InGame_Vertical_Left"));
            var right = Frame(Ad("Q_InGame_Vertical_Right"));
            Assert.Equal(new Rect(0f, 211.2f, 64f, 409.6f).ToString(), left.ToString());
            // 896 = 960 − 64: the right column starts 64 px from the right edge.
            Assert.Equal(new Rect(896f, 115.2f, 64f, 409.6f).ToString(), right.ToString());

            SolveQuestion30();
            Assert.True(Engine.RunUntil(() => GameObject.Find("ResultDialog") != null && Shown("Q_Result_Banner")));
            var banner = Frame(Ad("Q_Result_Banner"));
            Assert.Equal(640f, banner.yMax);
            Assert.Equal(480f, banner.center.x);
            // The interstitial does not exist while the result dialog is up; it is made when the
            // dialog closes.
            Assert.DoesNotContain(Object.FindObjectsOfType<InterstitialAd>(), a => a.SpotIdentifier == "Q_Result_Interstitial");

            Press("RESULT_CLOSE");
            var interstitial = Object.FindObjectsOfType<InterstitialAd>().Single(a => a.SpotIdentifier == "Q_Result_Interstitial");
            Assert.True(Engine.RunUntil(() => interstitial.ShowCount == 1));
            Assert.False(Ad("Q_Result_Banner").IsVisible);

            Engine.Tap(new Vector2(480, 320));                                  // a tap goes back
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "QUESTION_SELECT" && !InputManagerScript.Instance.IsInvalidMode));
            Assert.False(Ad("Q_InGame_Vertical_Left").IsVisible);
            Assert.False(Ad("Q_InGame_Vertical_Right").IsVisible);
            Assert.True(Shown("QuestionSelect_Horizontal_Center"));
            // Still 1 after going back: the interstitial shows once per close and not again on the
            // return.
            Assert.Equal(1, interstitial.ShowCount);
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void On_a_16_to_9_screen_the_select_screens_show_side_banners_beside_the_game()
        {
            Screen.width = 1280;
            Screen.height = 720;
            StartToTitle();
            ToStageSelect();
            Assert.True(Engine.RunUntil(() => Shown("StageSelect_Vertical_Left") && Shown("StageSelect_Vertical_Right")));
            // In the 100 px beside the 1080 px wide game, below its header (108 px), 20 px from the edge.
            Assert.Equal(new Rect(20f, 108f, 80f, 512f).ToString(), Frame(Ad("StageSelect_Vertical_Left")).ToString());
            // 1180 = 1280 − 100, where the right column begins; on the left, 20 + 80 = 100 reaches
            // the game's edge.
            Assert.Equal(new Rect(1180f, 108f, 80f, 512f).ToString(), Frame(Ad("StageSelect_Vertical_Right")).ToString());

            OpenStage(0);
            Assert.True(Engine.RunUntil(() => Shown("QuestionSelect_Vertical_Left") && Shown("QuestionSelect_Vertical_Right") && Shown("QuestionSelect_Horizontal_Center")));
            Assert.False(Ad("StageSelect_Vertical_Left").IsVisible);
            Assert.False(Ad("StageSelect_Vertical_Right").IsVisible);
            Assert.Equal(new Rect(20f, 108f, 80f, 512f).ToString(), Frame(Ad("QuestionSelect_Vertical_Left")).ToString());

            Assert.Empty(Engine.Exceptions);
        }
    }
}
