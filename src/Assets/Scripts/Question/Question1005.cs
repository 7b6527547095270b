/*
 * Sets up two judged elements and colours the left wall when the manager reports a clear. One
 * watches the object named CheckTargetMoai, compared by tag against field_left. The other watches
 * collision_checkStand, compared by tag against item. Each element only logs when it clears; how
 * the two combine into a game clear is left to the judge manager. Before judging starts, the four
 * tire colliders are made to ignore the moai body collider.
 */
using UnityEngine;

/// <summary>モアイが壁に触れ、坂と台に触れてない状態でクリア</summary>
public class Question1005 : QuestionBase
{
    private const string COLLISION = "Question1005_Collision";

	private static System.Action<GameObject> dlg2;

	private static System.Action<GameObject> dlg3;

	protected override void Start()
    {
        base.Start();
        var manager = QuestionJudgeManager.Create();

        var _leftWallSRender = GameObject.FindGameObjectWithTag("field_left").GetComponent<SpriteRenderer>();

        var _moai = GameObject.Find("CheckTargetMoai");
        var _moaiElement = QuestionElement.Create(_moai, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _moaiElement.SetCompareAttribute(
            QuestionElement.CompareType.TAG,
            _moai.tag,
            "field_left");

        _moaiElement.AddOnClearAction(delegate (GameObject pObject)
        {
            Debug.Log("<color=red>モアイが壁に触れる </color>");
        });

		var _stand = GameObject.Find("collision_checkStand");
        var _standElement = QuestionElement.Create(_stand, EventTarget.CollisionType.TRIGGER_ENTER, true);
        _standElement.SetCompareAttribute(
            QuestionElement.CompareType.TAG,
            _stand.tag,
            "item");

        _standElement.AddOnClearAction(delegate (GameObject pObject)
        {
            Debug.Log("<color=yellow>モアイは坂と台に触れている </color>");
        });


        manager.AddElement(_moaiElement);
        manager.AddElement(_standElement);

        // Done at start so the physics engine skips contacts between each tire and the moai body
        // for the rest of the question.
        TiresColliderIgnoreMoaiBody();

        // The left wall turns magenta to mark the clear, and the reset delegate below sets it back
        // to white.
        manager.RegisterOnGameClearDelegate(() =>
        {
            _leftWallSRender.color = new Color(1f, 0, 1, 1);
        });
        RegisterResetDelegate(() =>
        {
            _leftWallSRender.color = Color.white;
        });
    }

    private void TiresColliderIgnoreMoaiBody()
    {
        var _moaiBodyCollider = GameObject.Find("parts_moai").GetComponent<Collider2D>();
        // Only tire0 to tire3 are paired, and only the first Collider2D on each object takes part.
        for (int i = 0; i < 4; i++)
        {
            var _tireBodyCollider = GameObject.Find("tire" + i).GetComponent<Collider2D>();
            Physics2D.IgnoreCollision(_tireBodyCollider, _moaiBodyCollider);
        }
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
