// The craft part's scenes, built as their scene files would hold them: "00_CraftInitialize" (log in, then the menu),
// "01_CraftMainMenu" (my-list and ranking pages, header, dialogs) and "03_CraftPhysics" (a user stage played with
// the drawn line). The uGUI buttons call the game's own methods, as the Inspector's On Click lists held them.
using System;
using jp.co.lanvivia.ad;
using jp.co.lanvivia.physics.craft;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static partial class Scenes
{
    /// <summary>The craft part's first scene: InitializeManager logs in there. Nothing in the main game loads it.</summary>
    public const string CraftStart = "00_CraftInitialize";

    /// <summary>
    /// Each builder is keyed by the exact scene name that LoadScene receives, so the name given as
    /// the host's first argument must match one of these three strings or no builder runs for it.
    /// </summary>
    static void RegisterCraft()
    {
        Engine.RegisterScene(CraftStart, BuildCraftInitialize);
        Engine.RegisterScene("01_CraftMainMenu", BuildCraftMainMenu);
        Engine.RegisterScene("03_CraftPhysics", BuildCraftPhysics);
    }

    // ---- helpers: uGUI objects
    static GameObject UI(string name, Transform parent, bool active = true)
    {
        // Whatever Child does, UI forces the active state afterwards. An object left inactive here
        // is skipped by the host's hierarchy walk, so press and show cannot reach it until the
        // game activates it.
        var go = Child(parent.gameObject, name);
        go.SetActive(active);
        return go;
    }

    static Text UIText(Transform parent, string name, string value = "")
    {
        // The default value is the empty string, and show prints only non-empty texts. A field
        // such as HeaderText therefore shows up in the listing only after the game writes to it.
        var text = UI(name, parent).AddComponent<Text>();
        text.text = value;
        return text;
    }

    static Button UIButton(Transform parent, string name, string label, UnityAction onClick, bool active = true)
    {
        // The active flag applies to the whole button, so a button created hidden also hides its
        // label child until the game activates it.
        var go = UI(name, parent, active);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        // A null onClick is allowed so that a caller can add a listener later, once the component
        // it needs exists. RankingPage does this for RankingMenuItem.
        if (onClick != null) button.onClick.AddListener(onClick);
        // The label is always a child named "Text". Lookups such as GetComponentInChildren<Text>()
        // on the button rely on that.
        UIText(go.transform, "Text", label);
        return button;
    }

    static Toggle UIToggle(Transform parent, string name, string label, bool active = true)
    {
        // Toggle is a Selectable and a pointer-click handler, so press finds it among the uGUI
        // candidates first and flips it by clicking.
        var go = UI(name, parent, active);
        go.AddComponent<Image>();
        var toggle = go.AddComponent<Toggle>();
        UIText(go.transform, "Label", label);
        return toggle;
    }

    // The objects every craft scene holds: camera, event system, the manager root (sound).
    static Camera CraftCommon()
    {
        // The camera is returned so that a scene can add to it. 03_CraftPhysics adds its
        // Physics2DRaycaster this way.
        var cam = MainCamera();
        Root("EventSystem", typeof(EventSystem));
        Root("ManagerRoot", typeof(ManagerRootScript));
        return cam;
    }

    // DialogManager and SubDialogManager: the dialogs open on their own rect, over a back image.
    static void CraftDialogs(Transform canvas)
    {
        // Both managers get the same structure: their own object named after the type, an
        // animator, the rect they treat as their canvas, and a hidden back image.
        foreach (var type in new[] { typeof(DialogManager), typeof(SubDialogManager) })
        {
            var go = UI(type.Name, canvas);
            go.AddComponent<Animator>().runtimeAnimatorController = Controller("CraftDialogBackImage");
            var manager = go.AddComponent(type);
            // Each manager is pointed at its own RectTransform rather than at the canvas, so
            // dialogs open inside that object's rect.
            Set(manager, "m_ParantCanvas", go.GetComponent<RectTransform>());
            // The back image starts inactive, so the hierarchy walk skips it until the game
            // activates it.
            var back = UI("BackImage", go.transform, false).AddComponent<Image>();
            Set(manager, "m_BackImage", back);
            // Only DialogManager has an FPS text field; SubDialogManager is given none.
            if (type == typeof(DialogManager)) Set(manager, "m_FpsText", UIText(go.transform, "FpsText"));
        }
    }

    // ---- 00_CraftInitialize: log in, read the category tags, then the menu (back to the main game if it fails)
    static void BuildCraftInitialize()
    {
        // This scene contains no canvas or buttons. InitializeManager alone drives the sequence
        // that follows.
        CraftCommon();
        Root("InitializeManager", typeof(InitializeManager));
    }

    // ---- 01_CraftMainMenu: header, my-list page, ranking page, dialogs
    static void BuildCraftMainMenu()
    {
        CraftCommon();
        var canvas = Root("MainMenu", typeof(Canvas));
        canvas.AddComponent<Animator>().runtimeAnimatorController = Controller("CraftMainMenu");
        var menu = canvas.AddComponent<MainMenuManager>();
        // The canvas field takes the Canvas component of the same root that carries the animator
        // and the manager.
        Set(menu, "m_Canvase", canvas.GetComponent<Canvas>());

        var header = UI("Header", canvas.transform);
        header.AddComponent<Animator>();
        var headerScript = header.AddComponent<MainMenuHeader>();
        // The header buttons call the menu's page switches directly, as the On Click list would.
        var toCraft = UIButton(header.transform, "HeaderCraft", "マイリスト", menu.PushCraft);
        var toRanking = UIButton(header.transform, "HeaderRanking", "ランキング", menu.PushRanking);
        toCraft.gameObject.AddComponent<Animator>();
        toRanking.gameObject.AddComponent<Animator>();
        // The list order is craft first, then ranking. HeaderQ is left out of the list, so it
        // takes no part in whatever the header does with m_ButtonList.
        Set(headerScript, "m_ButtonList", new[] { toCraft, toRanking });
        UIButton(header.transform, "HeaderQ", "Q", headerScript.PushQ);

        Set(menu, "m_PageCraft", MylistPage(canvas.transform));
        Set(menu, "m_PageRanking", RankingPage(canvas.transform));
        CraftDialogs(canvas.transform);
    }

    // My-list: 5 pages of 20 slots in a scroll view, the page markers, and the header's edit buttons.
    static MenuPageMylist MylistPage(Transform canvas)
    {
        // The scroll view's content gets a vertical layout before it is assigned to
        // ScrollRect.content.
        var page = UI("PageCraft", canvas).AddComponent<MenuPageMylist>();
        var select = UI("SelectPage", page.transform);
        var scroll = UI("ScrollView", select.transform).AddComponent<ScrollRect>();
        var content = UI("Content", scroll.transform);
        content.AddComponent<VerticalLayoutGroup>();
        scroll.content = content.GetComponent<RectTransform>();
        UI("PageIndexMarker", select.transform).AddComponent<PageIndexMarker>();
        Set(page, "m_ScrollView", scroll);

        var head = UI("MylistHeader", page.transform);
        Set(page, "m_HeaderAnimator", head.AddComponent<Animator>());
        // The before-edit group is visible at first, and the after-edit group is created hidden.
        // The page is expected to swap the two when editing starts or ends.
        Set(page, "m_EditBeforeObjects", new[]
        {
            UIButton(head.transform, "MylistEdit", "編集", page.OnPressEdit).gameObject,
            UIButton(head.transform, "MylistReload", "更新", page.OnPressReload).gameObject,
            UIButton(head.transform, "MylistState", "表示切替", page.OnPressState).gameObject,
        });
        // Because these are hidden, "press MylistDelete" fails with "no active object" until the
        // edit mode activates them.
        Set(page, "m_EditAfterObjects", new[]
        {
            UIButton(head.transform, "MylistDelete", "削除", page.OnPressEditApply, false).gameObject,
            UIButton(head.transform, "MylistEditCancel", "キャンセル", page.OnPressEditCancel, false).gameObject,
        });
        return page;
    }

    // Ranking: the menu (pick-up, new, ranking, followed, search, post), the list, the search and its options.
    static MenuPageRanking RankingPage(Transform canvas)
    {
        var page = UI("PageRanking", canvas).AddComponent<MenuPageRanking>();
        var root = UI("RankingPage", page.transform);
        var head = UI("HeaderArea", root.transform);
        head.AddComponent<Animator>();

        var manager = UI("RankingManager", root.transform).AddComponent<RankingManager>();
        // Each tuple holds the object name, the label and the state the item reports. For example,
        // MenuFollow carries FOLLOW.
        var items = new[]
        {
            ("MenuPickup", "ピックアップ", RankingManager.RANKING_STATE.PICKUP),
            ("MenuNew", "新着", RankingManager.RANKING_STATE.NEW),
            ("MenuRanking", "ランキング", RankingManager.RANKING_STATE.ALL),
            ("MenuFollow", "お気に入り作者", RankingManager.RANKING_STATE.FOLLOW),
            ("MenuSearch", "検索", RankingManager.RANKING_STATE.SEARCH),
            ("MenuCraft", "投稿する", RankingManager.RANKING_STATE.CRAFT),
        };
        var menu = new RankingMenuItem[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            // The button is created without a listener because OnPress belongs to the
            // RankingMenuItem, which can only be added once the button's object exists.
            var button = UIButton(head.transform, items[i].Item1, items[i].Item2, null);
            // The menu array keeps the order of the items array, from PICKUP at index 0 to CRAFT
            // at index 5.
            var item = menu[i] = button.gameObject.AddComponent<RankingMenuItem>();
            button.onClick.AddListener(item.OnPress);
            Set(item, "currentImage", UI("Current", button.transform).AddComponent<Image>());
            Set(item, "button", button);
            Set(item, "state", items[i].Item3);
        }
        Set(manager, "m_MenuItemList", menu);
        Set(manager, "m_HeaderText", UIText(head.transform, "HeaderText"));
        Set(manager, "m_HeaderSortText", UIText(head.transform, "HeaderSortText"));
        Set(manager, "m_HeaderSortLabelText", UIText(head.transform, "HeaderSortLabel", "並び順："));
        UIButton(head.transform, "SortButton", "並び替え", manager.OnPressSort);
        UIButton(head.transform, "ReloadButton", "更新", manager.OnPressReload);

        // search: the keyword, the button, the options (targets, date, difficulty, tags, clear rate)
        var input = UI("SearchInput", head.transform).AddComponent<InputField>();
        input.textComponent = UIText(input.transform, "Text");
        Set(manager, "m_SearchInputField", input);
        UIButton(head.transform, "SearchButton", "検索", manager.OnPressSearch);
        // The label is empty but still has a Text child, so the lookup on the next lines finds a
        // Text for the manager to fill.
        var openOption = UIButton(head.transform, "SearchOptionOpen", "", manager.OnPressSearchOptionOpen);
        Set(manager, "m_SearchOptionOpenButton", openOption.gameObject);
        Set(manager, "m_SearchOptionOpenButtonText", openOption.GetComponentInChildren<Text>());
        var option = UI("SearchOption", root.transform);
        Set(manager, "m_SearchOptionCanvasGroup", option.AddComponent<CanvasGroup>());
        Set(manager, "m_SearchOptionTransform", option.GetComponent<RectTransform>());
        var search = option.AddComponent<RankingSearchOption>();
        // The local function numbers the toggles from 1 in label order. For example,
        // SearchClearRate1 is "25%未満" and SearchClearRate4 is "75%以上".
        Toggle[] Toggles(string prefix, params string[] labels)
        {
            var list = new Toggle[labels.Length];
            for (int i = 0; i < labels.Length; i++) list[i] = UIToggle(option.transform, prefix + (i + 1), labels[i]);
            return list;
        }
        Set(search, "m_TargetToggles", Toggles("SearchTarget", "タイトル", "説明", "作者"));
        Set(search, "m_DateToggles", Toggles("SearchDate", "今日", "今週", "今月"));
        Set(search, "m_DifficultyToggles", Toggles("SearchDifficulty", "HARD", "NORMAL", "EASY"));
        Set(search, "m_ClearRateToggles", Toggles("SearchClearRate", "25%未満", "25%以上", "50%以上", "75%以上"));
        Set(search, "m_TagToggleGroup", UI("SearchTags", option.transform).GetComponent<RectTransform>());
        // The tag toggle is a template made inactive. It never appears to press, and the game
        // places its copies under SearchTags.
        Set(search, "m_TagTogglePrefab", UIToggle(option.transform, "SearchTag", "", false));
        UIButton(option.transform, "SearchOptionClose", "とじる", manager.OnPressSearchOptionClose);
        Set(manager, "m_SearchOption", search);
        Set(manager, "m_SearchDescriptionView", UIText(root.transform, "SearchDescription", "キーワードを入れて検索してください").gameObject);

        // the list: rows, "more", the connecting row and the ad row at the bottom
        var view = UI("RankingView", root.transform);
        Set(manager, "m_RankingView", view);
        var content = UI("RankingContent", view.transform);
        Set(manager, "m_RankingContent", content.GetComponent<RectTransform>());
        // The "more" button, the connecting row and the ad row all sit in the list content, so
        // they scroll with the rows.
        Set(manager, "m_RankingMoreButton", UIButton(content.transform, "RankingMore", "もっと見る", manager.OnPressMore).GetComponent<RectTransform>());
        Set(manager, "m_RankingConnectingItem", UIText(content.transform, "RankingConnecting", "通信中").GetComponent<RectTransform>());
        // The ad row is built with Placeholder rather than UI, and iMobileListNativeAdScript is
        // added to it.
        var ad = Placeholder("RankingAdBottom", content.transform);
        ad.AddComponent<iMobileListNativeAdScript>();
        Set(manager, "m_RankingAdBottomItem", ad.GetComponent<RectTransform>());
        Set(manager, "m_RankingScrollbar", UI("RankingScrollbar", view.transform).AddComponent<Scrollbar>());

        var craft = UI("CraftView", root.transform);
        UIButton(craft.transform, "JumpCraft", "クラフトを作る", manager.OnPressJumpCraft);
        Set(manager, "m_CraftView", craft);
        return page;
    }

    // ---- 03_CraftPhysics: the stage's parts, the drawing area, the floor, the clear count and image, the buttons
    static void BuildCraftPhysics()
    {
        var cam = CraftCommon();
        // touches reach the drawing area through the event system
        cam.gameObject.AddComponent<Physics2DRaycaster>().eventMask = 1 << LayerMask.NameToLayer("DrawAreaLayer");
        Root("PhysicsPersonalManager", typeof(PhysicsPersonalManager));
        var physics = Root("PhysicsManager");
        UI("PartsManager", physics.transform).AddComponent<PartsManager>();

        var draw = Root("PhysicsDrawManager");
        draw.layer = LayerMask.NameToLayer("DrawAreaLayer");
        // The area is a trigger 9.6 by 6.4, centred on the root, so it spans x from -4.8 to 4.8
        // and y from -3.2 to 3.2.
        var area = draw.AddComponent<BoxCollider2D>();
        area.size = new Vector2(9.6f, 6.4f);
        area.isTrigger = true;
        draw.AddComponent<PhysicsDrawManager>();

        var floor = Root("Floor");
        // Each wall is 0.2 thick and sits just outside the area. BlockTop spans y from 3.2 to 3.4,
        // and BlockLeft spans x from -5.0 to -4.8.
        foreach (var (name, x, y, w, h) in new[] { ("BlockTop", 0f, 3.3f, 9.6f, 0.2f), ("BlockBottom", 0f, -3.3f, 9.6f, 0.2f), ("BlockLeft", -4.9f, 0f, 0.2f, 6.4f), ("BlockRight", 4.9f, 0f, 0.2f, 6.4f) })
        {
            var block = UI(name, floor.transform);
            // The walls are on QuestionLayer, not DrawAreaLayer, so the raycaster's mask ignores
            // them.
            block.layer = LayerMask.NameToLayer("QuestionLayer");
            block.transform.localPosition = new Vector3(x, y, 0);
            block.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        }
        // FloorManager is added after its four blocks exist. Unity runs Awake inside AddComponent
        // on an active object, so anything it reads from its children at Awake finds them.
        floor.AddComponent<FloorManager>();

        var count = Root("ClearCount", typeof(ClearCountListener));
        count.AddComponent<Animator>().runtimeAnimatorController = Controller("ClearCount");
        var clear = Root("ClearImage");
        clear.AddComponent<Animator>().runtimeAnimatorController = Controller("CraftClearImage");
        var clearImage = clear.AddComponent<ClearImage>();
        Set(clearImage, "m_Image", UI("Image", clear.transform).AddComponent<Image>());
        // The sprites are stored in this order: clear_one_line at index 0, clear at index 1.
        Set(clearImage, "m_SpriteList", new[] { Resources.Load<Sprite>("Texture/craft/clear_one_line"), Resources.Load<Sprite>("Texture/craft/clear") });

        var canvas = Root("CraftPhysics", typeof(Canvas));
        var manager = canvas.AddComponent<CraftPhysicsManager>();
        UIButton(canvas.transform, "PhysicsRetry", "リトライ", manager.PushRetry);
        UIButton(canvas.transform, "PhysicsExit", "おわる", manager.PushExit);
        UIButton(canvas.transform, "PhysicsInfo", "情報", manager.PushInfo);
        // The dialogs are added last, after the three buttons, so they sit below the buttons in
        // the canvas's hierarchy.
        CraftDialogs(canvas.transform);
    }
}
