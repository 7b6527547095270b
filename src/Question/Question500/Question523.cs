/*
 * Registers collision-enter clear checking and launches the "check_target" lance with a force of
 * (2000, 2000) and a torque of -1000. The same launch is repeated each time the question is reset.
 */
using UnityEngine;

/// <summary>
/// 敵の船にやりを当てよう！
/// </summary>
public class Question523 : QuestionBase
{
    private const string COLLISION = "Question523_Collision";


	protected override void Start()
	{
        base.Start();

        QuestionJudgeManager.Create()
            .SetCollisionClear_Check(EventTarget.COLLISION_ENTER, false);

        var _lance = GameObject.FindGameObjectWithTag("check_target");

        _lance.GetRigidbody().AddForce(new Vector2(2000, 2000));
        // In Unity 2D a negative torque spins the body clockwise.
        _lance.GetRigidbody().AddTorque(-1000);

        RegisterResetDelegate(() =>
        {        
            _lance.GetRigidbody().AddForce(new Vector2(2000, 2000));
            _lance.GetRigidbody().AddTorque(-1000);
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
