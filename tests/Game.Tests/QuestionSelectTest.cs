using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>Question select lists the open questions of the page in view; locked pages and questions stay shut.</summary>
    public class QuestionSelectTest : GameTest
    {
        [Fact]
        public void A_page_lists_its_open_questions_and_a_scroll_brings_the_locked_page_with_its_shop()
        {
            // Three saved clears make three of the page's twenty items clear ones and leave
            // seventeen not-clear ones.
            SavedProgress(3);
            StartToTitle();
            OpenStage(0);

            var page = PageInView();
            Assert.Equal(3, page.GetComponentsInChildren<QuestionClearItemScript>().Length);
            Assert.Equal(17, page.GetComponentsInChildren<QuestionNotClearItemScript>().Length);
            // Enumerable.Range(21, 20) yields "21" through "40", so the page in view numbers its
            // items 21 to 40, in child order.
            Assert.Equal(Enumerable.Range(21, 20).Select(n => n.ToString()),
                page.GetComponentsInChildren<QuestionItemBaseScript>().Select(i => i.transform.Find("QuestionNo").GetComponent<Text>().text));
            // ButtonArgs is "stage,question", both zero-based: "0,9" is question index 9 of stage
            // index 0.
            Assert.Equal("0,9", QuestionButton(0, 9).ButtonArgs);
            // The second half is still shut: the curtain lies over it, on top of the items.
            var curtain = page.GetComponentsInChildren<Transform>().Single(t => t.name == "LatterTextBG");
            Assert.True(curtain.gameObject.activeSelf);
            // As the last sibling, the curtain is drawn after every item, so it covers them.
            Assert.Equal(curtain.parent.childCount - 1, curtain.GetSiblingIndex());
            Assert.True(curtain.Find("LatterText").gameObject.activeSelf);

            // One page up: stage 2, shut; its page offers the purchase.
            ScrollOnePageUpTo(1);

            page = PageInView();
            // A shut page has no unlock list; the shop takes its place, and no question button is
            // reachable.
            Assert.Null(page.GetComponentInChildren<QuestionUnlockListScript>());
            var shop = page.GetComponentInChildren<ShopInfoScript>();
            Assert.Equal("¥120", shop.m_Price.text);
            Assert.Null(QuestionButton(1, 0));

            Click(shop.m_BuyButton);                                            // billing answers unpaid
            // Two frames let the billing answer come back before the request log and the lock are
            // read.
            Engine.Frames(2);
            Assert.Equal("jp.co.lanvivia.physics.unlock.stage2", PurchaseManager.Requests.Last());
            // An unpaid answer leaves stage 2 locked.
            Assert.False(GameData.CheckUnlockQuestion("Stage 2"));
            ScrollOnePageUpTo(0, true);                                         // and back down to stage 1
            Assert.NotNull(QuestionButton(0, 0));
            Assert.Empty(Engine.Exceptions);
        }

        [Fact]
        public void A_shut_stage_does_not_open_and_the_tutorial_offers_its_first_question_only()
        {
            StartToTitle();
            ToStageSelect();

            Assert.False(Find("StageGroup_1").GetComponent<Button>().interactable);
            // ClickEvent is called directly, past the disabled button, to prove the handler itself
            // refuses a shut stage.
            Find("StageGroup_1").GetComponent<CustomParamButtonScript>().ClickEvent("1");   // even if a tap got through
            Engine.Frames(2);
            // The layer and the play stage index stay as they were.
            Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());
            Assert.Equal(0, GameData.PlayStageIndex);

            OpenStage(0);
            Assert.NotNull(QuestionButton(0, 0));
            // With no saved progress, the tutorial page holds one item only.
            Assert.Equal(1, PageInView().GetComponentsInChildren<QuestionItemBaseScript>().Length);
            Assert.Null(QuestionButton(0, 1));
            Assert.Empty(Engine.Exceptions);
        }
    }
}
