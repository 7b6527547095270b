// The scenes the code loads, built as the Unity editor's scene files would hold them: the root objects with the
// game's own components and the Inspector fields that the scripts need. Objects the scene files held but the
// project does not ship (art, layout) are blank placeholders: Object.Instantiate of a prefab that is not shipped.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

static partial class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("00_Q_Initialize", BuildInitialize);
        Engine.RegisterScene("01_Q_Main", BuildMain);
        RegisterCraft();
    }

    public static string ActiveLayer()
    {
        var manager = UnityEngine.Object.FindObjectOfType<LayerManagerScript>();
        return manager != null ? manager.ActiveLayer.ToString() : "-";
    }

    // ---- helpers: objects as a scene file holds them
    static GameObject Root(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var c in components) go.AddComponent(c);
        return go;
    }

    // An object of the scene below another.
    static GameObject Child(GameObject parent, string name)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    // A scene object whose content is not shipped: its missing children and fields are blank placeholders.
    static GameObject Placeholder(string name, Transform parent = null, bool active = true)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scene/" + name));
        go.name = name;
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    // A TextMesh button that InputManagerScript hit-tests: tag "button", a collider on the input layer, a label.
    static ButtonScript Button(Transform parent, ButtonScript.ButtonLabel label, float x, float y, string layer = InputManagerScript.NORMAL_LAYER)
    {
        var go = Child(parent.gameObject, label.ToString());
        go.transform.localPosition = new Vector3(x, y, 0);
        go.tag = "button";
        go.layer = LayerMask.NameToLayer(layer);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.2f, 0.6f);
        var button = go.AddComponent<ButtonScript>();
        button.m_ButtonLabel = label;
        Child(go, "Text").AddComponent<TextMesh>();
        return button;
    }

    // The layer's button that closes a result dialog by a tap anywhere: full screen, on the connection dialog's input
    // layer (which the layer's script switches InputManagerScript to while the result shows).
    static void ResultDialogClose(GameObject layer, ButtonScript.ButtonLabel label)
    {
        var close = layer.transform.Find(label.ToString()).gameObject;
        close.layer = LayerMask.NameToLayer(InputManagerScript.CONNECT_LAYER);
        close.transform.localPosition = Vector3.zero;
        close.GetComponent<BoxCollider2D>().size = new Vector2(9.6f, 6.4f);
    }

    // An Inspector field, by name (the script keeps it private, [SerializeField], or is internal, as GameLayerScript).
    static void Set(object target, string field, object value)
    {
        var f = target.GetType().GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
        // The blank placeholder made for the empty field on a placeholder goes: the scene file held this reference.
        var old = f.GetValue(target) as GameObject ?? (f.GetValue(target) as Component)?.gameObject;
        if (old != null && old.name == field && !ReferenceEquals(old, value as GameObject ?? (value as Component)?.gameObject))
            UnityEngine.Object.DestroyImmediate(old);
        f.SetValue(target, value);
    }

    // An animator controller shipped as plain data (Resources/Animator/<name>.json).
    static RuntimeAnimatorController Controller(string name)
    {
        return Resources.Load<RuntimeAnimatorController>("Animator/" + name);
    }

    static Camera MainCamera()
    {
        var cam = Root("Main Camera", typeof(Camera)).GetComponent<Camera>();
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        return cam;
    }

    // The objects of the boot scene that stay for the whole run (they keep themselves with DontDestroyOnLoad).
    static void Managers()
    {
        Root("GAv4", typeof(GoogleAnalyticsV4));
        Root("NetworkManager", typeof(NetworkManagerScript));
        Root("RewardVideoManager", typeof(RewardVideoManagerScript));
        Root("InfomationManager", typeof(InfomationManagerScript));
        Root("CollaboManager", typeof(CollaboManagerScript));
        // The sound manager (prefab instance at the root): it keeps itself, and with it the mute setting that
        // GameData.Load gives it before 01_Q_Main, whose ManagerRoot's second copy then destroys itself.
        var sound = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("UI/ui_000037_SoundManager_server"));
        sound.name = "ui_000037_SoundManager_server";
    }

    static InputManagerScript Input()
    {
        var events = Root("EventSystem", typeof(EventSystem));
        var input = Root("InputManager", typeof(InputManagerScript)).GetComponent<InputManagerScript>();
        input.m_EventSystem = events;
        return input;
    }

    // ---- 00_Q_Initialize: start-up, asset download, save-transfer resume
    static void BuildInitialize()
    {
        MainCamera();
        Managers();
        Input();

        var init = Placeholder("InitLayer").AddComponent<InitLayerScript>();

        var loader = Placeholder("AssetBundleLoaderLayer").AddComponent<AssetBundleLoaderLayerScript>();
        Set(loader, "m_GameInitScript", init);
        Set(Root("UtilityManager").AddComponent<UtilityManagerScript>(), "m_AssetbundleLoaderScript", loader);
    }

    // ---- 01_Q_Main: the layers (title, stage and question select, game, options, ...)
    static void BuildMain()
    {
        // The uGUI views' drags reach their handlers through the camera: the stand-in's views have no layout, the
        // scroll view that a finger drags holds a collider over the screen on the layer "UI".
        MainCamera().gameObject.AddComponent<Physics2DRaycaster>().eventMask = 1 << LayerMask.NameToLayer("UI");
        Root("GAv4", typeof(GoogleAnalyticsV4));
        Root("ManagerRoot", typeof(ManagerRootScript));
        Input();
        Root("SceneLoadChecker", typeof(SceneLoadCheckerScript));
        Root("GravityManager", typeof(GravityManagerScript));
        Root("HintMovieManager", typeof(HintMovieManagerScript));

        Root("QuestionManager").AddComponent<QuestionManagerScript>();
        // The pool of circles a drawn line is made of (and of check circles).
        Root("ObjectPoolManager").AddComponent<ObjectPoolManagerScript>().m_PoolInfo = new[]
        {
            new ObjectPoolManagerScript.PoolInfo { obj = Resources.Load<GameObject>("UI/ui_000001_Sphere"), max = 300, kind = ObjectPoolManagerScript.ObjKind.DRAW_OBJ },
            new ObjectPoolManagerScript.PoolInfo { obj = Resources.Load<GameObject>("UI/ui_000002_SphereCheck"), max = 10, kind = ObjectPoolManagerScript.ObjKind.CHECK_OBJ },
        };
        Root("PhysicsDrawManager").AddComponent<PhysicsDrawManagerScript>();

        var manager = Placeholder("LayerManager", null, false);
        var layers = manager.AddComponent<LayerManagerScript>();
        var kinds = Enum.GetValues(typeof(LayerManagerScript.MainLayer)).Cast<LayerManagerScript.MainLayer>().Where(l => l != LayerManagerScript.MainLayer.UNKNOWN).ToArray();
        layers.m_Layers = new GameObject[kinds.Length];
        layers.m_LayersScript = new LayerBaseScript[kinds.Length];
        foreach (var kind in kinds)
        {
            var layer = Placeholder(kind.ToString(), manager.transform, false);
            layers.m_Layers[(int)kind] = layer;
            layers.m_LayersScript[(int)kind] = (LayerBaseScript)layer.AddComponent(LayerScript(kind));
            var labels = LayerButtons(kind);
            for (int i = 0; i < labels.Length; i++) Button(layer.transform, labels[i], -4f + (i % 5) * 2f, 2.5f - (i / 5) * 0.8f);
            // The layer's own content, if its scene part is written: a method "<LAYER>Layer(GameObject)" of this class.
            typeof(Scenes).GetMethod(kind + "Layer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)?.Invoke(null, new object[] { layer });
        }
        manager.SetActive(true);
    }

    // The layer scripts in LayerManagerScript.MainLayer order (GameLayerScript is internal: by name).
    static readonly string[] LayerScripts =
    {
        "TitleLayerScript", "MenuLayerScript", "GameLayerScript", "OptionLayerScript", "ItemLayerScript",
        "InviteLayerScript", "BalanceLayerScript", "FBFriendLayerScript", "InitLayerScript",
        "AssetBundleLoaderLayerScript", "CollaboLayerScript", "StageSelectLayerScript", "QuestionSelectLayerScript",
    };

    static Type LayerScript(LayerManagerScript.MainLayer kind)
    {
        return typeof(LayerBaseScript).Assembly.GetType(LayerScripts[(int)kind], true);
    }

    // The TextMesh buttons each layer's ButtonFunction handles, by the label prefix of the layer.
    static ButtonScript.ButtonLabel[] LayerButtons(LayerManagerScript.MainLayer kind)
    {
        string prefix;
        switch (kind)
        {
            case LayerManagerScript.MainLayer.TITLE: prefix = "TITLE_"; break;
            case LayerManagerScript.MainLayer.MENU: prefix = "MENU_"; break;
            case LayerManagerScript.MainLayer.GAME: prefix = "GAME_"; break;
            case LayerManagerScript.MainLayer.OPTION: prefix = "OPT_"; break;
            case LayerManagerScript.MainLayer.ITEM: prefix = "ITEM_"; break;
            case LayerManagerScript.MainLayer.INVITE: prefix = "INVITE_"; break;
            case LayerManagerScript.MainLayer.BALANCE: prefix = "BALANCE_"; break;
            case LayerManagerScript.MainLayer.FRIEND: prefix = "FB_"; break;
            default: return new ButtonScript.ButtonLabel[0];
        }
        return Enum.GetValues(typeof(ButtonScript.ButtonLabel)).Cast<ButtonScript.ButtonLabel>().Where(l => l.ToString().StartsWith(prefix)).ToArray();
    }
}
