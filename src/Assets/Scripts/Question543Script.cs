/*
 * Runs in zero gravity and turns each object tagged clear_target into a judged element registered
 * with one judge manager. A cleared element hides its sprite, and a reset shows the sprite again;
 * the question reports the inherited m_GameClear flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question543 : QuestionBase
{
    private const string COLLISION = "Question543_Collision";

    // Use this for initialization
    protected override void Start()
    {
        // 0G

        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);

        base.Start();

        QuestionJudgeManager l_Manager = QuestionJudgeManager.Create();

        GameObject[] l_ClearTargets = GameObject.FindGameObjectsWithTag("clear_target");
        for (int l_Loop = 0; l_Loop < l_ClearTargets.Length; l_Loop++)
        {
            // l_Element is declared inside the loop body, so each clear and reset lambda below
            // captures its own element, not the last one found.
            QuestionElement l_Element = l_ClearTargets[l_Loop].AddComponent<QuestionElement>();
            l_Element.Init(EventTarget.CollisionType.TRIGGER_ENTER, false);
            l_Element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "Untagged");
            l_Element.AddOnClearAction((GameObject pObject) =>
            {
                // ターゲットを非表示にする
                l_Element.GetComponent<SpriteRenderer>().enabled = false;
            });
            // リセット時にレンダラーを戻す
            l_Element.AddOnResetAction((int pValue) =>
            {
                l_Element.GetComponent<SpriteRenderer>().enabled = true;
            });
            // If no clear_target objects exist, the loop adds nothing and the manager stays empty.
            l_Manager.AddElement(l_Element);
        }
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
    }
}
