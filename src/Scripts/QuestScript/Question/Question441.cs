/*
 * Registers two sets of elements on one judge manager. Each check_target object has its tag
 * compared with field_bottom on trigger entry. Pairs of objects named c0 to c7 have their names
 * compared, with a rotation limit of 0 to 5. When the manager reports clear, the registered
 * delegate blocks input, calls PreventGameClear, animates five logo parts into a row and runs a
 * fade that reveals a background picture. Only when that chain ends does it restore input and call
 * GameClear.
 */
using UnityEngine;

public class Question441 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question441_Collision";

    protected override void Start() {

        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        // 判定するオブジェクト分ループ
        _manager.SetClearCount(true);
        foreach(GameObject _go in GameObject.FindGameObjectsWithTag("check_target")) {
            QuestionElement _element = _go.AddComponent<QuestionElement>();
            _element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "check_target", "field_bottom");

            _manager.AddElement(_element);
        }

        // i advances twice per pass, once inside the second Find and once by the loop, so the
        // pairs are c0-c1, c2-c3, c4-c5 and c6-c7, which adds four elements.
        for(int i = 0; i < 8; ++i) {
            GameObject _start = GameObject.Find("c" + i);
            GameObject _end = GameObject.Find("c" + (++i));
            // The element lives on the first object of each pair and compares its name with the
            // second object's name.
            QuestionElement _element = _start.AddComponent<QuestionElement>();
            _element.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
            _element.SetCompareAttribute(QuestionElement.CompareType.NAME, _start.name, _end.name);
            _element.SetClearRotationLimit(0.0f, 5.0f);
            _manager.AddElement(_element);
        }

        // ゲームクリア処理を変更
        _manager.RegisterOnGameClearDelegate(() => {

            // Input stops and drawn physics objects are cleared before the animation starts.
            // GameClear is called only at the end of the fade chain, so the clear waits for the
            // animation.
            SetIsReceiveInput(false);
            SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();
            _manager.PreventGameClear();

            // ゲームクリアと同時にゲームオーバー判定を実行
            GameObject[] _objs = {
                                    GameObject.Find("parts_dish_logo_D"),
                                    GameObject.Find("parts_dish_logo_I"),
                                    GameObject.Find("parts_dish_logo_S"),
                                    GameObject.Find("parts_dish_logo_H"),
                                    GameObject.Find("parts_dish_logo_slush"),
                                };

            // All targets share y -2.85, so the parts end in one row running from x -3.66 to x
            // 4.13.
            Vector2[] _targets = {
                                    new Vector2(-3.66f, -2.85f),
                                    new Vector2(-2.03f, -2.85f),
                                    new Vector2(-0.39f, -2.85f),
                                    new Vector2(1.74f, -2.85f),
                                    new Vector2(4.13f, -2.85f),
                                };

            for(int i = 0; i < _objs.Length; ++i) {

                Transform _parent = GameObject.FindGameObjectWithTag("quest_main").transform;
                Vector3 _target = _targets[i];
                Rigidbody2D _rigid = ExtendUtil.GetRigidbody(_objs[i]);
                GameObject _rigidObj = _rigid.gameObject;
                // Turning off the first collider and making the body kinematic keeps physics from
                // acting against the position and rotation animations.
                _rigidObj.GetComponentList<Collider2D>()[0].enabled = false;
                AnimationNode _node = _rigidObj.AddComponent<AnimationNode>();
                AnimationNode _fade = _parent.Find("Fade").gameObject.AddComponent<AnimationNode>();
                _fade.gameObject.SetActive(true);
                GameObject _picture = _parent.Find("parts_dish_logo_haikei").gameObject;
                _rigid.isKinematic = true;

                // Each part spins a full 360 degrees around z while it moves to its target, both
                // over 0.6 seconds.
                _node.AnimateRotation(new Vector3(0.0f, 0.0f, 360.0f), 0.6f);
                _node.AnimatePosition(_target, 0.6f);

                // All parts animate for the same 0.6 seconds, so only the last part's colour
                // animation carries the callback. It starts the chain once: fade in for 0.5s, show
                // the picture, fade out for 0.5s, then restore input and clear.
                if(i == _objs.Length - 1) {
                    _node.AnimateColor(new Color(1.0f, 1.0f, 1.0f), 0.6f, delegate () {
                        _fade.FadeIn(0.5f,delegate () {
                            _picture.SetActive(true);
                            _fade.FadeOut(0.5f,delegate () {
                                SetIsReceiveInput(true);
                                _manager.GameClear();
                            });
                        });
                    });
                }
                else {
                    _node.AnimateColor(new Color(1.0f, 1.0f, 1.0f), 0.6f);
                }
            }
        });
    }

    protected override void Update() {

        base.Update();
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {

        base.ResetQuestion();

    }
}
