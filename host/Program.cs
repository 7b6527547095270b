// The start: plays the Unity player's part. It sets the data root, registers the scene builders, starts the
// server stand-ins, loads the first scene and runs frames; it reads typed commands from standard input:
//   frames N | tap X Y | drag X1 Y1 X2 Y2 | press NAME [N] | type TEXT | contact A B [N] | trigger A B [N] | separate A B [N] | link PARAMS | show | quit
// (press NAME N, contact A B N: the N-th of the objects so named (A), in the order of the hierarchy; type: on the device keyboard;
// link: the parameters of the app's URL scheme, "q,open,unlock,start|last,LABEL", handed to the game as the device hands them.)
using System;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
    // The scene the argument names (the craft part's first scene): entered once the app has started.
    static string s_Then;

    static int Main(string[] args)
    {
        var dataRoot = Environment.GetEnvironmentVariable("Q_DATA_ROOT") ?? Path.Combine(Path.GetTempPath(), "q-host-data");
        Engine.Reset(dataRoot);
        var assets = AssetServer.Start(Path.Combine(AppContext.BaseDirectory, "AssetServer", "files"));
        jp.co.zenvelia.resman.net.DownloadQueue.BaseUrl = assets.BaseUrl;
        HintMovieManagerScript.BaseUrl = assets.BaseUrl + "/static/movie/hint/";
        var craft = CraftServerStandIn.CraftServer.Start();
        craft.Seed(Path.Combine(AppContext.BaseDirectory, "CraftServer", "seed"));
        jp.co.lanvivia.physics.craft.webapi.QCraftWebApiPreference.BaseUrl = craft.BaseUrl;
        GameServer.Seed(Path.Combine(AppContext.BaseDirectory, "GameServer.seed.json"), assets.BaseUrl);
        Console.WriteLine("craft server: " + craft.BaseUrl);
        Scenes.Register();
        // The app starts with its first scene. The craft part runs inside the started app (it reads the downloaded
        // parts and the ad setting that the start loads) and nothing in the main game loads its first scene, so a
        // scene named as the argument is entered in its place once the main scene is up.
        s_Then = args.Length > 0 && args[0] != "00_Q_Initialize" ? args[0] : null;
        UnityEngine.SceneManagement.SceneManager.LoadScene("00_Q_Initialize");
        Frames(1);

        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try { Run(w); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
            if (w[0] == "quit") break;
        }
        return 0;
    }

    static float F(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

    static void Frames(int count)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            Engine.Frame();
            if (s_Then != null && Engine.ActiveScene == "01_Q_Main")
            {
                UnityEngine.SceneManagement.SceneManager.LoadScene(s_Then);
                s_Then = null;
            }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "frames": Frames(int.Parse(w[1])); break;
            case "tap": Engine.Tap(new Vector2(F(w[1]), F(w[2]))); Frames(3); break;
            case "drag": Engine.Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4]))); Frames(14); break;
            case "press": Press(w[1], Nth(w, 2)); Frames(3); break;
            case "type": Engine.TypeText(string.Join(" ", w.Skip(1))); Frames(2); break;
            case "contact": Engine.Collide(Find(w[1], Nth(w, 3)), Find(w[2])); Frames(1); break;
            case "trigger": Engine.Trigger(Find(w[1], Nth(w, 3)), Find(w[2])); Frames(1); break;
            case "separate": Engine.Separate(Find(w[1], Nth(w, 3)), Find(w[2])); Frames(1); break;
            case "link": GameObject.Find("UtilityManager").SendMessage("TriggerURLScheme", w[1]); Frames(3); break;
            case "show": Show(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("unknown command: " + w[0]); break;
        }
    }

    // The optional N of a command (the N-th of the objects so named) at word i, else the first.
    static int Nth(string[] w, int i) { return w.Length > i ? int.Parse(w[i]) : 1; }

    static GameObject Find(string name, int nth = 1)
    {
        var go = nth == 1 ? GameObject.Find(name) : Hierarchy().Where(g => g.name == name).ElementAtOrDefault(nth - 1);
        if (go == null) throw new ArgumentException("no active object " + name + (nth > 1 ? " #" + nth : ""));
        return go;
    }

    // A uGUI button is clicked; a toggle flips; anything else with a collider is tapped where it is on screen.
    static void Press(string name, int nth)
    {
        var candidates = Hierarchy().Where(g => g.name == name).ToList();
        var pick = candidates.Where(g => Has<UnityEngine.UI.Selectable>(g.transform)).ToList();
        if (pick.Count == 0) pick = candidates.Where(g => Has<Collider2D>(g.transform)).ToList();
        if (pick.Count == 0) pick = candidates;
        var go = pick.ElementAtOrDefault(nth - 1);
        if (go == null) throw new ArgumentException("no active object " + name + (nth > 1 ? " #" + nth : ""));
        if (go.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>().FirstOrDefault() is UnityEngine.EventSystems.IPointerClickHandler click)
        {
            // The event system is off while the game takes no input (InputManagerScript turns it off).
            if (UnityEngine.EventSystems.EventSystem.current == null) { Console.WriteLine("input is off: " + name + " not clicked"); return; }
            // As the event system does on the pointer down: the scroll view around the button may begin a drag.
            go.GetComponentInParent<UnityEngine.EventSystems.IInitializePotentialDragHandler>()?.OnInitializePotentialDrag(new UnityEngine.EventSystems.PointerEventData(null));
            click.OnPointerClick(new UnityEngine.EventSystems.PointerEventData(null));
            return;
        }
        var col = go.GetComponents<Collider2D>().FirstOrDefault();
        if (col == null || Camera.main == null) throw new ArgumentException(name + " is not a button");
        Engine.Tap(Camera.main.WorldToScreenPoint(col.bounds.center));
        Engine.Frames(2);
    }

    // The active objects, depth first in the order of the hierarchy.
    static System.Collections.Generic.IEnumerable<GameObject> Hierarchy()
    {
        System.Collections.Generic.IEnumerable<GameObject> Below(Transform t)
        {
            yield return t.gameObject;
            for (int i = 0; i < t.childCount; i++)
                if (t.GetChild(i).gameObject.activeInHierarchy)
                    foreach (var g in Below(t.GetChild(i))) yield return g;
        }
        return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).SelectMany(Below).ToList();
    }

    // Without GetComponent, which makes a placeholder's missing component.
    static bool Has<T>(Component c) { return c.GetComponents<T>().Length > 0; }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    static void Show()
    {
        Console.WriteLine("scene: " + Engine.ActiveScene);
        Console.WriteLine("layer: " + Scenes.ActiveLayer());
        var all = Hierarchy().Select(g => g.transform).ToArray();
        Console.WriteLine("objects: " + all.Length);
        foreach (var t in all.Where(t => Has<Rigidbody2D>(t)))
            Console.WriteLine("  body " + PathOf(t) + " at " + t.position);
        // The question's parts (the prefab root is tagged quest_main), with their tags.
        foreach (var t in all.Where(t => t.parent != null && t.parent.CompareTag("quest_main")))
            Console.WriteLine("  part " + t.name + " (" + t.tag + ") at " + t.position);
        foreach (var t in all)
        {
            var text = t.GetComponents<TextMesh>().FirstOrDefault()?.text ?? t.GetComponents<UnityEngine.UI.Text>().FirstOrDefault()?.text;
            if (!string.IsNullOrEmpty(text)) Console.WriteLine("  text " + PathOf(t) + ": " + text.Replace("\n", "\\n"));
        }
        // The images on screen: a sprite's name, or the size of a downloaded picture's (the same ones at one place counted).
        var images = all.Select(t => (t, sprite: t.GetComponents<SpriteRenderer>().FirstOrDefault()?.sprite)).Where(i => i.sprite != null)
            .Select(i => PathOf(i.t) + ": " + (i.sprite.name != "" ? i.sprite.name : i.sprite.texture.width + "x" + i.sprite.texture.height));
        foreach (var image in images.GroupBy(i => i))
            Console.WriteLine("  image " + image.Key + (image.Count() > 1 ? " (" + image.Count() + ")" : ""));
        // A button's N for "press NAME N" where names repeat, and a question button's "page,question".
        var seen = new System.Collections.Generic.Dictionary<string, int>();
        foreach (var t in all.Where(t => Has<UnityEngine.UI.Selectable>(t) || t.CompareTag("button") || t.CompareTag("toggle_button")))
        {
            seen[t.name] = seen.TryGetValue(t.name, out var n) ? n + 1 : 1;
            var args = t.GetComponents<CustomParamButtonScript>().FirstOrDefault()?.ButtonArgs;
            Console.WriteLine("  button " + t.name + (seen[t.name] > 1 ? " " + seen[t.name] : "") + (args != null ? " [" + args + "]" : "") + " (" + PathOf(t) + ")");
        }
        // The ad SDK's native views over the game (screen pixels, top left origin), and the interstitials shown.
        foreach (var ad in UnityEngine.Object.FindObjectsOfType<jp.co.lanvivia.ad.ViewAd>().Where(a => a.IsVisible))
            Console.WriteLine("  ad " + ad.SpotIdentifier + " at " + ad.Position + " size " + Vector2.Scale(ad.Size, ad.GetScale()));
        foreach (var ad in UnityEngine.Object.FindObjectsOfType<jp.co.lanvivia.ad.InterstitialAd>().Where(a => a.ShowCount > 0))
            Console.WriteLine("  interstitial " + ad.SpotIdentifier + " shown " + ad.ShowCount + " times");
    }
}
