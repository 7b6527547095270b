/*
 * Exercises the ways a locked stage page opens: a store purchase, invite codes counted on the game
 * server, an installed companion app, and shares from a clear's result screen. Each test seeds
 * saved progress or extra pages, starts the app, and presses buttons by object name. It then reads
 * GameData's unlock checks. The purchase test also wipes PlayerPrefs to show that the purchased
 * stage comes back only through the options' restore.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Stages opened by a purchase (billing answers unpaid unless the test pays), restored after a
    /// reinstall; by invites, by sharing, by another app; the item, invite and balance screens.
    /// </summary>
    public class UnlockTests : GameTest
    {
        /// <summary>
        /// The store product ID that the stage 2 buy button must request; the test pays for exactly
        /// this ID.
        /// </summary>
        const string Stage2Sku = "jp.co.lanvivia.physics.unlock.stage2";
        /// <summary>
        /// Asset description used as the thumbnail of the share condition that is injected into an
        /// extra page below.
        /// </summary>
        const string Stage2PurchaseThumbnail = "{\"version\": \"1\", \"fileType\": \"AssetBundle\", \"assetName\": \"Stage02_PurchaseThumbnail\", \"assetPath\": \"sprite/stage02_purchasethumbnail.spr\", \"assetLocation\": \"Downloaded\", \"assetType\": \"Sprite\", \"crc32\": 1116780861, \"asArrayAssets\": false, \"enabledLoadAsync\": true}";

        // From the title: stage 1's questions, then one page up to stage 2's shop window.
        static ShopInfoScript Stage2Shop()
        {
            // Stage 2's shop window is one page scroll above stage 1's questions; the shop is
            // looked up in whichever page is in view after the scroll.
            OpenStage(0);
            ScrollOnePageUpTo(1);
            return PageInView().GetComponentInChildren<ShopInfoScript>();
        }

        [Fact]
        public void An_unpaid_purchase_leaves_stage_2_shut_a_paid_one_opens_it_and_a_reinstall_restores_it()
        {
            // Three saved clears, well under the 10 that open stage 2 by play, so only the
            // purchase can open it.
            SavedProgress(3);
            StartApp();
            var shop = Stage2Shop();

            Press(shop.m_BuyButton.name);                       // 課金は未払いで答える
            // The unpaid attempt is still one store request for the stage 2 ID, and afterwards
            // input is not left blocked.
            Assert.Equal(new[] { Stage2Sku }, PurchaseManager.Requests);
            Assert.False(GameData.CheckUnlockQuestion("Stage 2"));
            Assert.False(InputManagerScript.Instance.IsInvalidMode);

            PurchaseManager.PayForNextPurchase(Stage2Sku);
            Press(shop.m_BuyButton.name);
            Assert.True(GameData.CheckUnlockQuestion("Stage 2"));
            // The flag at HALF_QUESTION_NUM - 1 of stage index 1 is set and the one at
            // HALF_QUESTION_NUM is not, so the flags the purchase sets end just before that
            // boundary; page 1 is listed as newly shown.
            Assert.True(GameData.CheckFlag(1, GameData.HALF_QUESTION_NUM - 1) && !GameData.CheckFlag(1, GameData.HALF_QUESTION_NUM));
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
            // Restore must leave input unblocked, as the buy did.
            Assert.False(InputManagerScript.Instance.IsInvalidMode);
            NoScriptExceptions();
        }
    
        // The item screen from the options; from it the invite (free 1) or the balance (free 2) screen.
        static void OpenItemScreen(string free)
        {
            OpenOptions();
            Press("OPT_ITEM");
            Assert.Equal("ITEM", Scenes.ActiveLayer());
            Press(free);
            // Three frames let the chosen screen finish opening before the test reads it.
            Engine.Frames(3);
        }

        static bool[] KeysShown()
        {
            return Enumerable.Range(1, GameData.SNS_UNLOCK_KEY_MAX).Select(i => GameObject.Find("LayerManager/INVITE/UnlockKey" + i) != null).ToArray();
        }

        [Fact]
        public void Friends_who_enter_this_devices_code_open_the_special_page_at_five_and_a_code_entered_here_counts_for_its_owner()
        {
            ServeMorePages((3, "SPECIAL 1", NoPurchase));
            StartApp();
            string myKey = GameData.UnlockKey;
            // GetUser with empty arguments yields a user whose ID is element 0; asking again with
            // that ID gives its key as element 1.
            string other = GameServer.GetUser("", "")[0];
            string otherKey = GameServer.GetUser(other, "")[1];
            string[] friends = Enumerable.Range(0, 5).Select(_ => GameServer.GetUser("", "")[0]).ToArray();
            // Only three friends post this device's key at first, two short of the five that the
            // special page needs.
            foreach (var friend in friends.Take(3)) GameServer.PostUnlockKey(friend, myKey);

            OpenItemScreen("ITEM_FREE1");
            Assert.Equal("INVITE", Scenes.ActiveLayer());
            // Three posted keys hide the first three of the five key slots, and the last two stay
            // shown.
            Assert.Equal(new[] { false, false, false, true, true }, KeysShown());
            Assert.False(GameData.CheckUnlockQuestion(GameData.QuestionKind.SPECIAL1));

            // この端末で入力するコード: 無効、自分のもの、他の人のもの
            foreach (var (code, sprite) in new[] { ("NOSUCHKEY", "connecting_invalid.png"), (myKey, "connecting_yours.png"), (otherKey, "connecting_youdidit.png") })
            {
                Press("INVITE_INPUT");
                TypeText(code);
                Press("INVITE_SEND");
                Assert.Equal(sprite, ResultSprite());
                Press("INVITE_RESULT_DIALOG");
                Assert.Null(ResultSprite());
            }
            // Only the other user's code counts: the server credits one unlock to its owner, and
            // the entry is marked as submitted.
            Assert.True(GameData.IsSubmitedKey);
            Assert.Null(GameObject.Find("InputArea"));            // 入力済みなので入力欄は消える
            Assert.Equal(1, GameServer.CountUnlock(other));

            // The last two friends bring the count to five; the reload fetches it, and every slot
            // disappears.
            foreach (var friend in friends.Skip(3)) GameServer.PostUnlockKey(friend, myKey);
            Press("INVITE_RELOAD");
            Assert.Equal(new[] { false, false, false, false, false }, KeysShown());
            Assert.NotNull(GameObject.Find("LayerManager/INVITE/AllUnlocked"));
            Assert.True(GameData.CheckUnlockQuestion(GameData.QuestionKind.SPECIAL1));
            Press("INVITE_CLOSE");
            Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());
            NoScriptExceptions();
        }

        static string ResultSprite()
        {
            var dialog = GameObject.Find("ui_000024_InputUnlockKeyResultDialog(Clone)");
            // Null when no result dialog is open, which lets the loop see that the dismiss press
            // closed it.
            return dialog == null ? null : dialog.GetComponent<SpriteRenderer>().sprite?.name;
        }

        [Fact]
        public void The_balance_app_opens_the_secret_page_only_when_it_is_installed()
        {
            ServeMorePages((3, "SECRET 1", NoPurchase));
            // The app starts out uninstalled, so the first press can only send the player to the
            // store.
            UtilityPlugin.SetInstalled("balancekan", false);
            StartApp();
            OpenItemScreen("ITEM_FREE2");
            Assert.Equal("BALANCE", Scenes.ActiveLayer());
            int storeOpened = UtilityPlugin.OpenStoreCount;

            Press("BALANCE_APP_GET");
            Assert.Equal(storeOpened + 1, UtilityPlugin.OpenStoreCount);
            Assert.False(GameData.CheckUnlockQuestion(GameData.QuestionKind.SECRET1));

            UtilityPlugin.SetInstalled("balancekan", true);
            // The finally block sets the app back to uninstalled even if an assertion fails, so
            // later tests don't start with it installed.
            try
            {
                Press("BALANCE_APP_GET");
                // With the app installed, the press does not open the store again and opens the
                // secret page instead.
                Assert.Equal(storeOpened + 1, UtilityPlugin.OpenStoreCount);
                Assert.True(GameData.CheckUnlockQuestion(GameData.QuestionKind.SECRET1));
                Assert.Equal(2, GameData.NewQuestionAppear);
                Press("BALANCE_CLOSE");
                Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());
                StartApp();
                Assert.True(GameData.CheckUnlockQuestion(GameData.QuestionKind.SECRET1));   // 保存されている
            }
            finally { UtilityPlugin.SetInstalled("balancekan", false); }
            NoScriptExceptions();
        }
    
        [Fact]
        public void Five_shares_of_a_clear_open_the_page_that_asks_for_them()
        {
            // Stage 3's page is served with its extUnlockCondition replaced by an SNS condition
            // that asks for five posts and uses the stage 2 purchase thumbnail.
            ServeMorePages((3, "Stage 3", NoPurchase.Replace("\"extUnlockCondition\": null", "\"extUnlockCondition\": {\"itemName\": \"SNS\", \"condition\": \"SNS_5Posts\", \"thumbnail\": " + Stage2PurchaseThumbnail + "}")));
            // Nine saved clears, so the clear below is the tenth.
            SavedProgress(9);
            StartApp();
            ClearTheTenthQuestion();

            // Each share is counted both in SNSManager's posts and in the saved SNSShareCount, and
            // the stage stays shut until the last of the SNS_SHARE_UNLOCK_COUNT shares.
            for (int i = 1; i <= GameData.SNS_SHARE_UNLOCK_COUNT; i++)
            {
                Assert.False(GameData.CheckUnlockQuestion("Stage 3"));
                // Odd shares use RESULT_LINE and even ones RESULT_MORE, which gives the
                // alternating service order checked below.
                Press(i % 2 == 0 ? "RESULT_MORE" : "RESULT_LINE");
                Assert.Equal(i, SNSManager.Posts.Count);
                Assert.Equal(i, PlayerPrefs.GetInt("SNSShareCount"));
            }
            Assert.True(GameData.CheckUnlockQuestion("Stage 3"));
            Assert.Contains(2, GameData.NewAppearPageList);
            Assert.Equal(new[] { "line", "share", "line", "share", "line" }, SNSManager.Posts.Select(p => p.Service));
            NoScriptExceptions();
        }
    }
}
