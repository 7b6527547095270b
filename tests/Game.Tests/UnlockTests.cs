using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 11: stages opened by a purchase (billing answers unpaid unless the test pays), restored after a
    /// reinstall; by invites, by sharing, by another app; the item, invite and balance screens.
    /// </summary>
    public class UnlockTests : MenuScreenTest
    {
        const string Stage2Sku = "jp.co.lanvivia.physics.unlock.stage2";

        // A save on this device: the first half of stage 1 open, its first questions cleared (the tutorial is over).
        static void SavedProgress()
        {
            for (int i = 0; i < GameData.HALF_QUESTION_NUM; i++) GameData.FlagOn(0, i);
            for (int i = 0; i < 3; i++) GameData.FlagOn(0, i, -1, true, false);
            GameData.Save();
            GameData.Flush();
        }

        // From the title: stage 1's questions, then one page up to stage 2's shop window.
        static ShopInfoScript Stage2Shop()
        {
            Press("TITLE_START");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "STAGE_SELECT" && Find("StageGroup_0") != null && !InputManagerScript.Instance.IsInvalidMode));
            Press("StageGroup_0");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "QUESTION_SELECT" && !InputManagerScript.Instance.IsInvalidMode));

            var scroll = Object.FindObjectOfType<QuestionCustomScrollRect>();
            var drag = new PointerEventData(null) { position = new Vector2(480, 100) };
            scroll.OnInitializePotentialDrag(drag);
            scroll.OnBeginDrag(drag);
            Engine.Frames(1);
            drag.position = new Vector2(480, 100 + QuestionCustomScrollRect.PAGE_HEIGHT);
            scroll.OnDrag(drag);
            Engine.Frames(1);
            scroll.OnEndDrag(drag);
            Assert.True(Engine.RunUntil(() => GameData.PlayStageIndex == 1 && scroll.State == QuestionCustomScrollRect.ScrollState.IDLE));
            return Object.FindObjectOfType<InfiniteScroll>().CenterItem.GetComponentInChildren<ShopInfoScript>();
        }

        [Fact]
        public void An_unpaid_purchase_leaves_stage_2_shut_a_paid_one_opens_it_and_a_reinstall_restores_it()
        {
            SavedProgress();
            StartApp();
            var shop = Stage2Shop();

            Press(shop.m_BuyButton.name);                       // 課金は未払いで答える
            Assert.Equal(new[] { Stage2Sku }, PurchaseManager.Requests);
            Assert.False(GameData.CheckUnlockQuestion("Stage 2"));
            Assert.False(InputManagerScript.Instance.IsInvalidMode);

            PurchaseManager.PayForNextPurchase(Stage2Sku);
            Press(shop.m_BuyButton.name);
            Assert.True(GameData.CheckUnlockQuestion("Stage 2"));
            Assert.True(GameData.CheckFlag(1, 9) && !GameData.CheckFlag(1, 10));
            Assert.Equal(new[] { 1 }, GameData.NewAppearPageList);
            NoScriptExceptions();

            // 入れ直し: 端末の保存データは消え、ステージ2は閉じている。オプションの復元で開く
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            StartApp();
            Assert.False(GameData.CheckUnlockQuestion("Stage 2"));
            OpenOptions();
            Press("OPT_RESTORE");
            Assert.True(GameData.CheckUnlockQuestion("Stage 2"));
            Assert.False(InputManagerScript.Instance.IsInvalidMode);
            NoScriptExceptions();
        }
    }
}
