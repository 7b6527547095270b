/*
 * Drives the old 20-tile menu layer with three clears saved. The test opens stage 0, then switches
 * to the MENU layer directly and checks the tile numbers and which numbers show. It then pages
 * forward to stage 2's purchase page, where an unpaid purchase leaves the stage shut, pages back,
 * and plays an open question.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The legacy 20-tile menu. Nothing in the game switches to it (the question select replaced it), so the
    /// test opens it with the layer manager, as a switch to it would.
    /// </summary>
    public class MenuLayerTests : GameTest
    {
        /// <summary>
        /// Single throws unless exactly one live ButtonScript carries the label, so the numbers and
        /// the MENU_NEXT/MENU_BACK labels must each be unique on screen.
        /// </summary>
        static ButtonScript Tile(int number)
        {
            return Object.FindObjectsOfType<ButtonScript>().Single(b => (int)b.m_ButtonLabel == number);
        }

        [Fact]
        public void The_tiles_show_the_pages_questions_play_an_open_one_and_the_next_page_offers_its_purchase()
        {
            SavedProgress(3);
            StartApp();
            OpenStage(0);

            LayerManagerScript.Instance.SetNextLayer(LayerManagerScript.MainLayer.MENU);
            Engine.Frames(5);
            // Sorting by button label puts the first tile at index 0.
            var tiles = Object.FindObjectsOfType<MenuItemTypeAScript>().OrderBy(t => (int)t.GetComponentInChildren<ButtonScript>().m_ButtonLabel).ToArray();
            Assert.Equal(20, tiles.Length);
            Assert.Equal("21", tiles[0].GetComponentInChildren<TextMesh>().text);           // 問題番号
            // The first ten tiles show their number renderer and the last ten hide it.
            Assert.Equal(Enumerable.Repeat(true, 10).Concat(Enumerable.Repeat(false, 10)), tiles.Select(t => t.GetComponentInChildren<TextMesh>().GetComponent<Renderer>().enabled));

            // 次のページ: ステージ2は購入で開くページ(購入の窓)
            Press(Tile((int)ButtonScript.ButtonLabel.MENU_NEXT).gameObject);
            // Waiting for input to come back as well as the page index keeps the next press from
            // landing while input is off.
            Assert.True(Engine.RunUntil(() => GameData.PlayStageIndex == 1 && !InputManagerScript.Instance.IsInvalidMode, 300));
            var shop = Object.FindObjectsOfType<ShopInfoScript>().Single();
            Assert.Equal("¥120", shop.m_Price.text);
            Press(shop.m_BuyButton.gameObject);                 // 未払い
            Assert.False(GameData.CheckUnlockQuestion("Stage 2"));
            Assert.Equal(new[] { "jp.co.lanvivia.physics.unlock.stage2" }, PurchaseManager.Requests);

            // 前のページに戻り、開いている3問目を遊ぶ
            Press(Tile((int)ButtonScript.ButtonLabel.MENU_BACK).gameObject);
            Assert.True(Engine.RunUntil(() => GameData.PlayStageIndex == 0 && !InputManagerScript.Instance.IsInvalidMode, 300));
            // The page starts at 21, so tile 3 is question 23.
            Press(Tile(3).gameObject);
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "GAME", 300));
            Assert.IsType<Question23>(QuestionManagerScript.Instance.MainQuest);
            NoScriptExceptions();
        }
    }
}
