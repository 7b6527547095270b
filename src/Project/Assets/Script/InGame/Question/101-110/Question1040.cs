/*
 * Replaces the plain clear with a short settling animation. Start registers a game clear delegate
 * on the QuestionJudgeManager attached to the same object. That delegate defers the clear, removes
 * drawn objects and blocks input. It then animates the two tagged pieces into place, and only in
 * the animation's completion callback does it restore input and call GameClear.
 */
using UnityEngine;

/// <summary>
/// ピースにペンで穴を空けはめてください。
/// </summary>
public class Question1040 : QuestionBase {
    private const string COLLISION = "Question1040_Collision";

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();
        _manager.RegisterOnGameClearDelegate(() => {
            SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();
            // The clear is held back here and fired later from the position tween's callback.
            _manager.PreventGameClear();
            SetIsReceiveInput(false);

            // パズルを回転、移動する
            GameObject cooper = GameObject.FindGameObjectWithTag("clear_target");
            GameObject target = GameObject.FindGameObjectWithTag("check_target");
            Rigidbody2D cooperRigid = cooper.GetRigidbody();
            Rigidbody2D targetRigid = target.GetRigidbody();
            // Making both bodies kinematic keeps physics from moving them while the tweens set
            // rotation and position.
            cooperRigid.isKinematic = true;
            targetRigid.isKinematic = true;
            AnimationNode cooperAnime = cooperRigid.gameObject.AddComponent<AnimationNode>();
            AnimationNode targetAnime = targetRigid.gameObject.AddComponent<AnimationNode>();
            cooperAnime.AnimateRotation(Vector3.zero, 0.3f);
            // All three tweens last 0.3 seconds, so input returns and the clear fires as the
            // position tween ends.
            targetAnime.AnimateRotation(new Vector3(0f, 0f, 310f), 0.3f);
            targetAnime.AnimatePosition(new Vector3(2.17f, -0.81f, 0f), 0.3f, () => {
                SetIsReceiveInput(true);
                _manager.GameClear();
            });
        });
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
