/*
 * Limits how many drawn bodies can exist by turning the draw manager's IsValidDrawMode off once
 * the count of draw_root objects with a Rigidbody2D reaches limit. The quest's reset and clear
 * callbacks, registered in Start, turn drawing back on.
 */
using UnityEngine;

public class DrawLimitter : MonoBehaviour
{
	public int limit = 1;

    bool isCleared;
	bool canDraw = true;

	void Start()
	{
		var question = GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>();
		if(question != null)
		{
			question.RegisterResetDelegate(ClearDrawState);
			question.gameObject.GetComponent<QuestionJudgeManager>().RegisterOnGameClearDelegate(() =>
			{
				isCleared = true;
				ClearDrawState();
			});
		}
	}

	void LateUpdate()
	{
		// After a clear, the flag is no longer pushed each frame, so drawing stays enabled.
		if (isCleared)
        {
			return;
        }

		var drawRoots = GameObject.FindGameObjectsWithTag("draw_root");
        var children = 0;
        for(int i = 0; i < drawRoots.Length; i++)
        {
            if (drawRoots[i].GetComponent<Rigidbody2D>() != null) ++children;
        }
        // canDraw only ever flips to false here; with limit 1, one drawn body blocks drawing until
        // a reset, even if that body is removed.
        if(children >= limit)
        {
            canDraw = false;
        }
		if(SingletonScript<PhysicsDrawManagerScript>.Instance != null)
		{
        	SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = canDraw;
		}
    }

	void ClearDrawState()
	{
		canDraw = true;
		if(SingletonScript<PhysicsDrawManagerScript>.Instance != null)
		{
			SingletonScript<PhysicsDrawManagerScript>.Instance.IsValidDrawMode = true;
		}
	}
}
