/*
 * Adds nothing to QuestionBase at start or per frame. On reset it finds every
 * Question161_Collision in the scene and locks the rigid body of each one whose isStandStill is
 * true.
 */
using UnityEngine;

/// <summary>
/// Question161
/// 
/// [遊び方]
/// ボール二つを動く足場から落として黒板に入れてクリアの問題
/// </summary>
public class Question161 : QuestionBase
{

    private const string COLLISION = "Question161_Collision";

	// Use this for initialization
    protected override void Start()
    {
        base.Start();
    }
	
	// Update is called once per frame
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

        // FindObjectsOfType searches the whole scene on each reset. Subclasses that call
        // base.ResetQuestion also run this locking step.
        Question161_Collision[] objs = GameObject.FindObjectsOfType<Question161_Collision>();
        for(int i = 0; i < objs.Length; i++) {
            // Only balls flagged as standing still are locked; moving ones are left as they are.
            if (objs[i].isStandStill) {
                objs[i].LockRigidBody();
            }
        }
    }
}
