using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A collabo event page (the game server's event, its page of serial-code rewards), serial codes with
    /// their answers, the unlock deep link; the friends' clears screen.
    /// </summary>
    public class CollaboTests : GameTest
    {
        const int Label = 27;           // 三国志コラボのステージ(stage_label_id)
        const int Page = Label - 1;     // その保存データのページ

        /// <summary>
        /// Local time shifted by the given hours, for example Time(-24) is one day before now, so
        /// the event's period is always relative to the run.
        /// </summary>
        static string Time(double hours) { return DateTime.Now.AddHours(hours).ToString("yyyy-MM-dd HH:mm:ss"); }

        // The event of stage 27 on the game server: shown a day ago, open until endHours from now; two serial codes.
        static void AddEvent(double endHours)
        {
            // Show is 48 hours ago, start 24 hours ago, end endHours from now and hide a day after
            // that. With AddEvent(-1) the end has passed but hide is still 23 hours ahead, so the
            // page stays while serials are refused. SERIAL-A is worth 3 questions and SERIAL-B 2.
            // The rewards need 0 and 5 clears.
            GameServer.AddEvent(@"{""id"": 7, ""stage_label_id"": " + Label + @", ""name"": ""三国志コラボ"",
                ""show_time"": """ + Time(-48) + @""", ""start_time"": """ + Time(-24) + @""", ""end_time"": """ + Time(endHours) + @""", ""hide_time"": """ + Time(endHours + 24) + @""",
                ""link_url"": """", ""activate_unlock_num"": 0, ""serial_menu_index"": 0, ""links"": [],
                ""page"": {""top_description"": ""シリアルコードを入力"", ""bot_description"": ""クリア数で報酬"", ""notachieved"": ""未達成"", ""limited"": ""期間限定"",
                           ""icon_url"": """", ""banner_url"": """", ""end_message_format"": ""は終了しました"",
                           ""rewards"": [{""index"": 1, ""no"": ""1"", ""neednum"": 0, ""neednumstr"": ""0問"", ""itemname"": ""武将カード"", ""imgurl"": """", ""serial"": ""CARD-0001""},
                                       {""index"": 2, ""no"": ""2"", ""neednum"": 5, ""neednumstr"": ""5問"", ""itemname"": ""宝玉"", ""imgurl"": """", ""serial"": ""GEM-0005""}]},
                ""serials"": {""SERIAL-A"": 3, ""SERIAL-B"": 2}}");
        }

        // Stage 1 played past the tutorial, the collabo page's first question (its event entry) open.
        static void SavedProgress()
        {
            // Flag 0 of the save page is the event's entry question, so OpenQuestions starts as
            // [0].
            GameData.FlagOn(Page, 0);
            SavedProgress(3);
        }

        /// <summary>
        /// Three frames after Send let the answer dialog come up before DialogText reads it.
        /// </summary>
        void SendSerial(string code)
        {
            Press("InputButton");
            TypeText(code);
            Press("SendButton");
            Engine.Frames(3);
        }

        static string DialogText()
        {
            // Null when no common dialog is open, so an assertion fails on the text instead of
            // throwing.
            var dialog = GameObject.Find("ui_000017_CommonDialog(Clone)");
            return dialog == null ? null : dialog.transform.Find("root/text").GetComponent<TextMesh>().text;
        }

        static int[] OpenQuestions()
        {
            // Tests every index from 0 to QUESTION_NUM - 1 of the collabo page, so the result is
            // ascending and comparable with the expected arrays.
            return Enumerable.Range(0, GameData.QUESTION_NUM).Where(i => GameData.CheckFlag(Page, i)).ToArray();
        }

        [Fact]
        public void The_event_page_takes_serial_codes_in_its_period_and_the_deep_link_opens_its_questions()
        {
            AddEvent(24);
            SavedProgress();
            StartApp();
            Assert.Equal(jp.co.lanvivia.physics.collabo.CollaboBase.EventState.OPEN, CollaboManagerScript.Instance.IsEventState(Label.ToString()));
            // ステージ選択 → コラボのページ → イベントの入口(1問目)
            OpenEventPage(2);
            // WaitText shows the event JSON's "limited" text only once the page data is in, so
            // this waits for the load.
            Assert.True(Engine.RunUntil(() => Text("WaitText") == "期間限定", 30));
            Assert.Equal("シリアルコードを入力", Find("SerialInputArea").transform.Find("Text").GetComponent<TextMesh>().text);
            // Ordered by their number text, so rewards[0] is reward "1" whatever order
            // FindObjectsOfType returns.
            var rewards = UnityEngine.Object.FindObjectsOfType<ThreeKingdomsListItemScript>().OrderBy(r => r.m_No.text).ToArray();
            Assert.Equal(new[] { "CARD-0001", "未達成" }, rewards.Select(r => r.m_SerialCode.text));   // クリア数0: 2つ目はまだ
            Press(rewards[0].m_SerialButton.gameObject);                                                  // タップでコピー
            Assert.Equal("CARD-0001", UtilityPlugin.ClipBoard);
            SendSerial("NOPE");
            Assert.Equal("シリアルコードが正しくありません。", DialogText());
            Press("ui_000022_TextButtonBig(Clone)");
            // A rejected code opens nothing, and the flags stay [0].
            Assert.Equal(new[] { 0 }, OpenQuestions());

            SendSerial("SERIAL-A");
            Assert.Equal("シリアルコードを受け付けました。", DialogText());
            Press("ui_000022_TextButtonBig(Clone)");
            // SERIAL-A's value of 3 opens indices 1 to 3 after the entry at 0.
            Assert.Equal(new[] { 0, 1, 2, 3 }, OpenQuestions());

            // The same code again is refused and opens nothing more.
            SendSerial("SERIAL-A");
            Assert.Equal("このシリアルコードは使用済みです。", DialogText());
            Press("ui_000022_TextButtonBig(Clone)");
            Assert.Equal(new[] { 0, 1, 2, 3 }, OpenQuestions());

            // The event is replaced by one that ended an hour ago, so the next code falls outside
            // the period.
            AddEvent(-1);                               // 受付期間が終わる
            SendSerial("SERIAL-B");
            Assert.Equal("シリアルコードの受付期間外です。", DialogText());
            Press("ui_000022_TextButtonBig(Clone)");
            Assert.Equal(new[] { 0, 1, 2, 3 }, OpenQuestions());

            Press("CloseButton");
            Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());

            // アプリを開くリンク(…,unlock,last,ステージ): 後半の10問が開く
            GameObject.Find("UtilityManager").SendMessage("TriggerURLScheme", "q,open,unlock,last," + Label);
            // The unlock action with "last" opens the back ten, indices 10 to 19, next to the four
            // already open.
            Assert.Equal(new[] { 0, 1, 2, 3 }.Concat(Enumerable.Range(10, 10)), OpenQuestions());
            Assert.Contains(Page, GameData.NewAppearPageList);
            // Reloading the saved data shows that flag 19 was written, not only set in memory.
            GameData.Load();
            Assert.True(GameData.CheckFlag(Page, 19));  // 保存されている
            NoScriptExceptions();
        }

        // The shipped events (stubs/Services/GameServer.seed.json), past the tutorial: each event page's first half open.
        void ShippedEvents()
        {
            GameServer.Seed(System.IO.Path.Combine(AppContext.BaseDirectory, "GameServer.seed.json"), Assets.BaseUrl);
            // Labels 27, 30, 31 and 35 map to pages 26, 29, 30 and 34. Each gets its first
            // HALF_QUESTION_NUM flags.
            foreach (int label in new[] { 27, 30, 31, 35 })
                for (int i = 0; i < GameData.HALF_QUESTION_NUM; i++) GameData.FlagOn(label - 1, i);
            SavedProgress(3);
            StartApp();
            // Each news pop-up is waited for by its URL in the log and then closed, in order.
            Press("TITLE_START");                       // and its two news pop-ups
            foreach (var news in new[] { "http://news.example/1", "http://news.example/2" })
            {
                Assert.True(Engine.RunUntil(() => Log.Contains(news)));
                Press("CloseButton");
            }
            // The stage groups exist and input is taken again only after both pop-ups are gone.
            Assert.True(Engine.RunUntil(() => Find("StageGroup_0") != null && !InputManagerScript.Instance.IsInvalidMode));
        }

        // The event page of the stage select's stage (its first question).
        static void OpenEventPage(int stageIndex)
        {
            OpenStage(stageIndex);
            // Question 0 of a collabo stage is its event entry, which opens the COLLABO layer
            // rather than a game.
            Press(QuestionButton(stageIndex, 0).gameObject);
            Assert.Equal("COLLABO", Scenes.ActiveLayer());
        }

        [Fact]
        public void The_shipped_event_page_shows_its_logo_and_banner_and_an_achieved_rewards_image()
        {
            ShippedEvents();
            OpenEventPage(2);
            Assert.True(Engine.RunUntil(() => GameObject.Find("LOGO") != null && GameObject.Find("BANNER") != null, 60));
            Press("BANNER");
            Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.square_enix.sangokushi_rumble.googleplay" }, Application.OpenedURLs);

            var rewards = UnityEngine.Object.FindObjectsOfType<ThreeKingdomsListItemScript>().OrderBy(r => r.m_No.text).ToArray();
            Press(rewards[1].m_ButtonScript.gameObject);            // 未達成: no image
            Assert.Null(GameObject.Find("ui_000008_ImagePopup(Clone)"));
            Press(rewards[0].m_ButtonScript.gameObject);
            Assert.True(Engine.RunUntil(() => GameObject.Find("IMAGE") != null, 60));
            // The 400-pixel width shows the downloaded image was loaded into the sprite.
            Assert.Equal(400, GameObject.Find("IMAGE").GetComponent<SpriteRenderer>().sprite.texture.width);
            Engine.Tap(new Vector2(480, 320));                     // a tap closes it
            Engine.Frames(2);
            Assert.Null(GameObject.Find("ui_000008_ImagePopup(Clone)"));
            Press("CloseButton");
            Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());
            NoScriptExceptions();
        }

        // TripleJoker's and Yaraideka's pages take serial codes cut at their own length (16, 12); each opens the next questions.
        [Theory]
        [InlineData(3, "JOKER-SERIAL-A-TOO-LONG", "JOKER-SERIAL-A-T", "シリアルコードが正しくありません。", 10, "https://play.google.com/store/apps/details?id=com.dena.a12020573&hl=ja")]
        [InlineData(5, "YARAIDEKA-01-TOO-LONG", "YARAIDEKA-01", "シリアルコードを受け付けました。", 13, "http://app-adforce.jp/ad/p/r?_site=SITE_ID&_article=ARTICLE_ID&_link=LINK_ID&_image=IMAGE_ID")]
        public void The_serial_pages_cut_the_code_at_their_length(int stageIndex, string typed, string sent, string answer, int open, string banner)
        {
            // Before any code is sent, each page has HALF_QUESTION_NUM (ten) questions open from
            // ShippedEvents.
            ShippedEvents();
            OpenEventPage(stageIndex);
            Assert.True(Engine.RunUntil(() => GameObject.Find("BANNER") != null, 60));
            SendSerial(typed);
            // The input keeps only the page's length. "JOKER-SERIAL-A-TOO-LONG" is cut to 16
            // characters, "JOKER-SERIAL-A-T", which the server rejects, so open stays at 10.
            // "YARAIDEKA-01" at 12 characters is accepted, and open becomes 10 + 3 = 13.
            Assert.Equal(sent, Text("InputText"));
            Assert.Equal(answer, DialogText());
            Press("ui_000022_TextButtonBig(Clone)");
            // The page comes from the stage's stageUID - 1, the same mapping as Label - 1.
            int page = GameData.Composition.stageList[stageIndex].stage.stageUID - 1;
            Assert.Equal(open, Enumerable.Range(0, GameData.QUESTION_NUM).Count(i => GameData.CheckFlag(page, i)));
            Press("BANNER");
            Assert.Equal(new[] { banner }, Application.OpenedURLs);
            Press("CloseButton");
            Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());
            NoScriptExceptions();
        }

        // Tyarisou's page is a notice with the partner app's download button.
        [Fact]
        public void The_notice_page_links_to_the_partner_apps_download()
        {
            ShippedEvents();
            OpenEventPage(4);
            Assert.StartsWith("「新チャリ走DX」との", UnityEngine.Object.FindObjectOfType<TyarisouLayer>().transform.Find("ui_000006_EndPopup(Clone)/Text").GetComponent<TextMesh>().text);
            Press("TyariUnlockButton1");
            Assert.Equal(new[] { "http://q.cdn.example/static/deeplink/charisodx/android/" }, Application.OpenedURLs);
            Press("CloseButton");
            Assert.Equal("STAGE_SELECT", Scenes.ActiveLayer());
            NoScriptExceptions();
        }

        [Fact]
        public void The_deep_link_does_nothing_during_the_tutorial_nor_for_another_action()
        {
            GameServer.Seed(System.IO.Path.Combine(AppContext.BaseDirectory, "GameServer.seed.json"), Assets.BaseUrl);
            StartApp();
            Assert.True(GameData.IsTutorial);
            // During the tutorial the unlock link leaves every flag off.
            GameObject.Find("UtilityManager").SendMessage("TriggerURLScheme", "q,open,unlock,start," + Label);
            Assert.Empty(OpenQuestions());

            GameData.IsTutorial = false;
            // With the tutorial over, a "share" action still opens nothing.
            GameObject.Find("UtilityManager").SendMessage("TriggerURLScheme", "q,open,share,start," + Label);
            Assert.Empty(OpenQuestions());
            GameObject.Find("UtilityManager").SendMessage("TriggerURLScheme", "q,open,unlock,start," + Label);
            // "start" opens indices 1 to 9 only. Index 0 stays off because this test never set it.
            Assert.Equal(Enumerable.Range(1, 9), OpenQuestions());
            NoScriptExceptions();
        }
    
        [Fact]
        public void The_friends_screen_lists_the_friends_who_cleared_the_question_and_plays_it()
        {
            SavedProgress(3);
            StartApp();
            // 3人の友達(Facebook)のうち2人が3問目(通し番号22)をクリアしている
            foreach (var (fb, cleared) in new[] { ("fb-1", true), ("fb-2", false), ("fb-3", true) })
            {
                // Each friend gets a server user with a registered id. Only the cleared ones post
                // a clear of question 22, with count 2.
                string user = GameServer.GetUser("", "")[0];
                GameServer.RegisterFBUserId(user, fb);
                if (cleared) GameServer.PostCleared(user, 22, 2);
                GameData.FBFriendList.Add(fb);
            }

            OpenStage(0);

            // 友達の画面へ切り替えるコードはゲームに無い(メニュー画面と同じく): レイヤー管理から開く
            GameData.PlayMenuItemIdx = 2;
            LayerManagerScript.Instance.SetNextLayer(LayerManagerScript.MainLayer.FRIEND);
            Engine.Frames(3);
            Assert.Equal("Q.23", Text("QuestionNo"));
            // Only the two friends who cleared are listed, each with the posted count 2.
            Assert.Equal(new[] { "2", "2" }, UnityEngine.Object.FindObjectsOfType<ListItemScript>().Select(i => i.m_ClearCountText.text));

            Press("FB_THUMB_BUTTON");
            Assert.True(Engine.RunUntil(() => Scenes.ActiveLayer() == "GAME", 300));
            Assert.IsType<Question23>(QuestionManagerScript.Instance.MainQuest);
            // Once the game layer is open, the friends' list items are gone.
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<ListItemScript>());
            NoScriptExceptions();
        }
    }
}
