using System;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A stage laid out as its prefab and the game layer hold it: the clear-count object (Animator playing the shipped
    /// ClearCount controller, ClearCountListener), the question text "TextArea", and the prefab root tagged quest_main
    /// under the game layer's question root. As in the game (QuestionSelectLayerScript → CreateQuestionAsync, then the
    /// GAME layer opens), the stage class is added with Type.GetType("Question" + uid) (as called from the game's
    /// assembly) while the root is still inactive, then the root is activated.
    /// </summary>
    sealed class StageLayout
    {
        public enum Shape { None, Box, Circle, Trigger }

        /// <summary>A stage class with no rule of its own (Question382): the prefab's parts alone make the stage.</summary>
        public const int EmptyStage = 382;

        public readonly GameObject QuestRoot, Main, TextArea;
        public readonly Animator Count;
        public QuestionBase Question { get; private set; }

        public StageLayout()
        {
            // The clear-count object is built apart from the stage root, so activating or
            // resetting the root never touches the count.
            Count = ClearCount();

            QuestRoot = new GameObject("QuestRoot");
            // The root starts inactive so the stage class added in Attach gets no Awake or
            // OnEnable until the root is activated. This matches the game, which adds the class
            // before the layer opens.
            QuestRoot.SetActive(false);
            // Its parent is QuestRoot, so Add gives it no SpriteRenderer.
            Main = Add("Question", "quest_main", Shape.None, false, QuestRoot);
            TextArea = Add("TextArea", "Untagged", Shape.None, false, Main);
            // The question text is drawn through a MeshRenderer, not a sprite.
            Add("Text", "Untagged", Shape.None, false, TextArea).AddComponent<MeshRenderer>();
        }

        /// <summary>An object of the prefab: a sprite, a collider of the given shape, a body if asked.</summary>
        public GameObject Add(string name, string tag = "Untagged", Shape shape = Shape.Box, bool body = false, GameObject parent = null, float x = 0, float y = 0)
        {
            var go = new GameObject(name) { tag = tag };
            // A null parent means Main. Passing false keeps the local transform, so x and y are
            // local to the parent.
            go.transform.SetParent((parent ?? Main).transform, false);
            go.transform.localPosition = new Vector3(x, y, 0);
            // Only direct children of QuestRoot (the prefab root itself) go without a sprite.
            if (parent != QuestRoot) go.AddComponent<SpriteRenderer>();
            if (shape == Shape.Circle) go.AddComponent<CircleCollider2D>();
            else if (shape != Shape.None) go.AddComponent<BoxCollider2D>().isTrigger = shape == Shape.Trigger;
            if (body) go.AddComponent<Rigidbody2D>();
            return go;
        }

        /// <summary>The judge the prefab root declares (QuestionJudgeManagerObject), with its template (none by default).</summary>
        public void Judge(QuestionJudgeManagerObject.JudgeTemplate template = QuestionJudgeManagerObject.JudgeTemplate.None, EventTarget.CollisionType collisionType = default)
        {
            Main.AddComponent<QuestionJudgeManagerObject>().templateSetting = new QuestionJudgeManagerObject.TemplateSetting { template = template, collisionType = collisionType };
        }

        /// <summary>The board (question_root, a box body) that a stage such as Question78 or Question117 finds kinematic and frees in its Start.</summary>
        public GameObject Board()
        {
            var board = Add("board", "question_root", Shape.Box, true);
            // A new Rigidbody2D is dynamic, so the board is made kinematic here for the stage's
            // Start to find it kinematic.
            board.GetComponent<Rigidbody2D>().isKinematic = true;
            return board;
        }

        /// <summary>Adds the stage class as QuestionManagerScript does, opens the layer and runs the first frame (Start).</summary>
        public QuestionBase Attach(int uid)
        {
            // The assembly-qualified name is needed because Type.GetType with a bare name searches
            // only the calling assembly and the core library. The stage classes live in
            // Assembly-CSharp, not in the test assembly.
            Question = (QuestionBase)Main.AddComponent(Type.GetType("Question" + uid + ", Assembly-CSharp"));
            // Activation runs Awake and OnEnable of everything under the root, and the frame after
            // it runs Start.
            QuestRoot.SetActive(true);
            Engine.Frame();
            return Question;
        }

        public bool Cleared { get { return Question.CheckClear(); } }

        public void Frames(int count) { Engine.Frames(count); }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public void Seconds(float seconds) { Engine.Frames(Mathf.CeilToInt(seconds / Time.Step)); }

        /// <summary>The clear count (the ClearCount animation's 2 s) from its start: no clear 1.5 s in, the clear by 2.1 s.</summary>
        public void ClearsWhenTheCountEnds()
        {
            // Both waits add up to 2.1 s: 0.5 s short of the 2 s count, then 0.1 s past it, with
            // rounding allowing at most one extra frame per wait.
            Seconds(1.5f);
            Assert.False(Cleared);
            Seconds(0.6f);
            Assert.True(Cleared);
        }

        /// <summary>The reset button's path (GameLayerScript.Reset): ResetQuestion, then the drawn lines cleared, then a frame.</summary>
        public void Reset()
        {
            Question.ResetQuestion();
            // Null when Managers was not called, in which case there are no drawn lines to clear.
            SingletonScript<PhysicsDrawManagerScript>.Instance?.Reset();
            Engine.Frame();
        }

        /// <summary>The game layer's clear-count object: an Animator playing the shipped ClearCount controller, ClearCountListener.</summary>
        public static Animator ClearCount()
        {
            var counter = new GameObject("ClearCount");
            var count = counter.AddComponent<Animator>();
            // The controller is loaded from a Resources folder path, and Load returns null when
            // nothing is at that path.
            count.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animator/ClearCount");
            counter.AddComponent<ClearCountListener>();
            return count;
        }

        /// <summary>A line drawn by the player as PhysicsDrawManagerScript leaves it: DRAW_ROOT (draw_root, body) with circle
        /// pieces, taken from the object pool when there is one.</summary>
        public static GameObject Line(float x, float y, int pieces = 3)
        {
            // The draw_root tag has to be defined in the project's tags, or setting it throws.
            var root = new GameObject("DRAW_ROOT") { tag = "draw_root" };
            var pool = SingletonScript<ObjectPoolManagerScript>.Instance;
            for (int i = 0; i < pieces; i++)
            {
                var at = new Vector3(x + i * 0.2f, y, 0);
                // A pooled piece comes from the pool's DrawObj prefab with its sprite and collider
                // already on it. The fallback object gets them in the if block below.
                var piece = pool != null ? pool.GetInstance(ObjectPoolManagerScript.ObjKind.DRAW_OBJ, at, null, Color.white) : new GameObject("DrawObj");
                piece.transform.SetParent(root.transform, false);
                // World position is set after parenting. Pieces are 0.2 apart, so x = 1 gives 1.0,
                // 1.2 and 1.4.
                piece.transform.position = at;
                if (pool == null) { piece.AddComponent<SpriteRenderer>(); piece.AddComponent<CircleCollider2D>(); }
            }
            // The one body on the root carries every piece's collider, so the line moves as one
            // object.
            root.AddComponent<Rigidbody2D>();
            return root;
        }

        /// <summary>The game's managers that stages and gimmicks reach: input, layers (blank layer scripts, TITLE open),
        /// drawing (idle outside the GAME layer) with its pool of line pieces, questions and gravity.</summary>
        public static void Managers()
        {
            new GameObject("InputManager").AddComponent<InputManagerScript>();
            var layers = new GameObject("LayerManager");
            // Kept inactive so LayerManagerScript's Awake runs only on activation below, after the
            // layer arrays are filled.
            layers.SetActive(false);
            var manager = layers.AddComponent<LayerManagerScript>();
            // Each MainLayer value below UNKNOWN gets one layer object, so UNKNOWN serves as the
            // count.
            int count = (int)LayerManagerScript.MainLayer.UNKNOWN;
            manager.m_Layers = new GameObject[count];
            manager.m_LayersScript = new LayerBaseScript[count];
            for (int i = 0; i < count; i++)
            {
                manager.m_Layers[i] = new GameObject(((LayerManagerScript.MainLayer)i).ToString());
                manager.m_LayersScript[i] = manager.m_Layers[i].AddComponent<LayerBaseScript>();
            }
            layers.SetActive(true);
            new GameObject("PhysicsDrawManager").AddComponent<PhysicsDrawManagerScript>();
            var pools = new GameObject("ObjectPool");
            // Same order as the layers: m_PoolInfo must be set before the pool manager's Awake
            // runs on activation.
            pools.SetActive(false);
            pools.AddComponent<ObjectPoolManagerScript>().m_PoolInfo = new[] { new ObjectPoolManagerScript.PoolInfo {
                // The pool holds at most 30 line pieces.
                kind = ObjectPoolManagerScript.ObjKind.DRAW_OBJ, max = 30,
                obj = Prefab("{\"$type\": \"UnityEngine.GameObject\", \"name\": \"DrawObj\", \"components\": [{\"$type\": \"UnityEngine.SpriteRenderer\"}, {\"$type\": \"UnityEngine.CircleCollider2D\"}]}") } };
            pools.SetActive(true);
            new GameObject("QuestionManager").AddComponent<QuestionManagerScript>();
            new GameObject("GravityManager").AddComponent<GravityManagerScript>();
        }

        /// <summary>A prefab asset given as the stand-in's plain data (a GameObject with components and children).</summary>
        public static GameObject Prefab(string json)
        {
            // The given JSON is wrapped under "assets" with the key "prefab", which is the name it
            // is loaded back by.
            var bundle = AssetBundle.LoadFromMemory(Encoding.UTF8.GetBytes("{\"assets\": {\"prefab\": " + json + "}}"));
            return bundle.LoadAsset<GameObject>("prefab");
        }

        /// <summary>Sets a private serialized field as the prefab holds it.</summary>
        public static void Serialized(object target, string field, object value)
        {
            // A field name that matches nothing makes GetField return null, and the call then
            // throws NullReferenceException.
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }
    }
}
