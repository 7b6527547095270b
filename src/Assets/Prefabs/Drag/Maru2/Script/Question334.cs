/*
 * Turns every object tagged clear_target into a trigger-enter question element registered with a
 * single judge. Each target hides its own sprite when its element clears and shows it again when
 * the question resets, so the visible targets show the remaining work.
 */
using UnityEngine;
public class Question334 : QuestionBase
{
    private const string COLLISION = "Question334_Collision";

    // Use this for initialization
	protected override void Start () 
    {
        base.Start();

        var judge = QuestionJudgeManager.Create();

        var targetList = GameObject.FindGameObjectsWithTag("clear_target");
        for (int i = 0; i < targetList.Length; ++i)
        {
            // The component is attached to the target itself, so both closures below reach that
            // target's SpriteRenderer through the captured element.
            var element = targetList[i].AddComponent<QuestionElement>();
            element.Init(EventTarget.CollisionType.TRIGGER_ENTER, false);
            element.AddOnClearAction(pObject =>
                {
                    element.GetComponent<SpriteRenderer>().enabled = false;
                });

            element.AddOnResetAction(
                pValue =>
                {
                    element.GetComponent<SpriteRenderer>().enabled = true;
                });
			
            // All targets share one judge; with zero tagged objects no element is registered at
            // all.
            judge.AddElement(element);
        }
    }
	
	// Update is called once per frame
	protected override void Update () 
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
