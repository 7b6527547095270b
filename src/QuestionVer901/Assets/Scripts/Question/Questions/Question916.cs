/*
 * Hooks into this object's QuestionJudgeManager when one is present and registers a game-clear
 * delegate that deactivates every object tagged question_root. Without the manager component,
 * nothing is registered.
 */
using UnityEngine;

public class Question916 : QuestionBase {

    private const string COLLISION = "Question916_Collision";

    public Question916() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        QuestionJudgeManager judgeManager = gameObject.GetComponent<QuestionJudgeManager>();
        if(judgeManager != null)
        {
            judgeManager.RegisterOnGameClearDelegate(() => {
                // The search runs when the clear fires, not at start, so it finds whatever
                // question_root objects are active at that moment.
                var rootObj = GameObject.FindGameObjectsWithTag("question_root");
                Debug.Log("!!!! length : " + rootObj.Length);
                foreach(var root in rootObj)
                {
                    root.SetActive(false);
                }
            });
        }
    }
	
	// Update is called once per frame
	protected override void Update() {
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
