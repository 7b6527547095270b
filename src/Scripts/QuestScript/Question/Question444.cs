/*
 * Moves the Result object for this puzzle and, once the trigger-enter check fires, plays a logo
 * animation before declaring the game clear. The clear callback receives the triggering object. It
 * turns input off, freezes that object and the ring, and tweens them into place. It then spins,
 * scales and recolors the mark, fades the screen and shows the background picture. GameClear is
 * called only after the last fade ends.
 */
using UnityEngine;

public class Question444 : QuestionBase {

    // ***************
    // 　継承メソッド
    // ***************
    private const string COLLISION = "Question444_Collision";

    private GameObject _gameLayer;

    protected override void Start() {

        base.Start();

        _gameLayer = GameObject.FindGameObjectWithTag("game");
        // The offset applies to this puzzle only; OnDisable puts Result back at the origin.
        _gameLayer.transform.FindChild("Result").position = new Vector2(0.0f, -1.85f);

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        // The element is kept so the clear callback can call PreventClearJudge on it.
        QuestionElement _element = _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, false);

        // クリアになったら引数をクリアされた物体とする
        _element.AddOnClearAction(pObject => {

            SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();
            SetIsReceiveInput(false);

            float _effectTime = 0.6f;

            _element.PreventClearJudge();

            // クリア判定が当たった皿を固定
            var rigidBody = ExtendUtil.GetRigidbody(pObject);
            rigidBody.isKinematic = true;

            // 皿の当たり判定を消す
            pObject.GetComponent<Collider2D>().enabled = false;

            Transform _parent = GameObject.FindGameObjectWithTag("quest_main").transform;
            AnimationNode _fade = _parent.Find("Fade").gameObject.AddComponent<AnimationNode>();
            _fade.gameObject.SetActive(true);
            GameObject _picture = _parent.Find("parts_dish_logo_haikei").gameObject;

            // 皿の円部分を帰る
            AnimationNode _animation = rigidBody.gameObject.GetComponent<AnimationNode>();
            GameObject _ring = GameObject.Find("parts_dish_rogo_ring");
            AnimationNode _animationRing = _ring.GetComponent<AnimationNode>();
            ExtendUtil.GetRigidbody(_ring).isKinematic = true;
            _animationRing.AnimatePosition(Vector3.zero,_effectTime);
            _animation.AnimatePosition(new Vector3(0.1f,-0.21f), _effectTime);
            // The rest of the sequence waits for this rotation's callback. The ring and dish
            // position tweens use the same _effectTime, so all three finish together.
            _animation.AnimateRotation(Vector3.zero, _effectTime, delegate () {

                // 円とマークの位置を戻して回転させながら拡大
                AnimationNode _pic = GameObject.Find("MarkObject").GetComponent<AnimationNode>();
                _pic.AnimateRotation(new Vector3(0.0f, 0.0f, 360.0f),1.0f);
                _pic.AnimateScale(new Vector2(3.0f, 3.0f),1.0f);
                _animationRing.AnimateColor(new Color32(227, 0, 127, 255), 1.0f);

                // 色を変えて背景として表示
                _animation.AnimateColor(new Color32(227, 0, 127, 255), 1.0f);
                _fade.FadeIn(0.5f, delegate () {
                    _picture.SetActive(true);
                    // Input comes back and GameClear runs only inside this final callback, after
                    // roughly 0.6 + 0.5 + 0.5 time units of animation.
                    _fade.FadeOut(0.5f, delegate () {
                        SetIsReceiveInput(true);
                        _manager.GameClear();
                    });
                });
            });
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

    private void OnDisable() {
        // Relies on Start having run, because _gameLayer is only assigned there.
        _gameLayer.transform.FindChild("Result").position = new Vector2(0.0f, 0.0f);
    }
}
