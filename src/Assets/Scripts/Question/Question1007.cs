/*
 * Clears once a check_target object has stayed inside the trigger named Trigger for more than one
 * second. The trigger's enter and exit callbacks toggle m_IsStartDouage. Update adds frame time to
 * m_DouageTimer while that flag is set and zeroes the timer otherwise. The result is written every
 * frame into a bare QuestionElement that the judge manager watches. Reset rewinds every audience
 * wave animation and clears both the timer and the element.
 */
using UnityEngine;

public class Question1007 : QuestionBase
{
    private const string COLLISION = "Question1007_Collision";
    private bool m_IsStartDouage;
    private float m_DouageTimer;

    private QuestionElement m_Element;
    protected override void Start()
    {
        base.Start();
        var manager = QuestionJudgeManager.Create();
        // The element is added as a plain component with no collision setup. Its IsClear is driven
        // only from Update and the reset delegate.
        m_Element = manager.gameObject.AddComponent<QuestionElement>();
        manager.AddElement(m_Element);
        manager.SetClearCount(true);
        GameObject trigger = GameObject.Find("Trigger");
        EventTarget eTarget = trigger.AddComponent<EventTarget>();
        eTarget.AddOnHitAction(
            (Collider2D pcol2dEnter) =>
            {
                // Objects with any other tag neither start nor stop the timer.
                if (!m_IsHitSomeDouageTrigger(pcol2dEnter.gameObject.tag))
                    return;
                m_IsStartDouage = true;
            },
            (Collider2D pCol2dExist) =>
            {
                if (!m_IsHitSomeDouageTrigger(pCol2dExist.gameObject.tag))
                    return;
                m_IsStartDouage = false;
            }

        );

        RegisterResetDelegate(() =>
        {
            var _obarr = GameObject.FindGameObjectsWithTag("quest_item");
            foreach (var _obj in _obarr)
            {
                var _wav = _obj.GetComponent<AudienceWaveAnimation>();
                _wav.ResetAction();
            }
            m_DouageTimer = 0;
            m_Element.IsClear = false;
        });
    }

    private bool m_CheckClear()
    {
        if (m_DouageTimer > 1f)
        {
            return true;
        }
        return false;
    }

    private bool m_IsHitSomeDouageTrigger(string tag)
    {
        if (tag == "check_target") return true;
        return false;
    }

    protected override void Update()
    {

        base.Update();
        // Leaving the trigger zeroes the timer on the next frame, so the one second must be
        // continuous. At 60 frames per second, the time first exceeds 1 on about the 61st frame.
        if (m_IsStartDouage)
        {
            m_DouageTimer += Time.deltaTime;
        }
        else
        {
            m_DouageTimer = 0;
        }

        if (m_CheckClear())
        {
            m_Element.IsClear = true;
        }
        else
        {
            m_Element.IsClear = false;
        }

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
