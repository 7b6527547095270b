/*
 * Builds a clear judge from every "check_target" object plus one element on the "clear_target"
 * object, which stays clear only while no drawn piece touches it. A counter tracks how many
 * colliders whose parent is tagged "draw_root" are inside, and the "field_bottom" object is tinted
 * with m_Color while any are.
 */
using UnityEngine;
using CompareType = QuestionElement.CompareType;

/// <summary>
/// 画面の下まで落としましょう！
/// </summary>
public class Question502 : QuestionBase
{
    private const string COLLISION = "Question502_Collision";


    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();

        var checkArray = GameObject.FindGameObjectsWithTag("check_target");
        // Each check target becomes a trigger-enter element compared by tag between "check_target"
        // and "clear_target".
        for (int i = 0; i < checkArray.Length; i++)
        {
            QuestionElement element = QuestionElement.Create(checkArray[i], EventTarget.TRIGGER_ENTER, true);
            element.SetCompareAttribute(CompareType.TAG, "check_target", "clear_target");
            judgeManager.AddElement(element);
        }

        var bottomObject = GameObject.FindGameObjectWithTag("clear_target");

        int enterObjectCount = 0;

        QuestionElement bottomElement = QuestionElement.Create(bottomObject);
        // The element's collider events are removed before its own hit actions are attached below.
        bottomElement.AllDeleteColliderEvents();

        // Starts clear, so an untouched bottom counts as success.
        bottomElement.IsClear = true;

        // The second callback undoes the first: two pieces inside give a count of 2, one leaving
        // gives 1 and the bottom stays uncleared, and the last leaving gives 0, which restores the
        // clear state and the white colour.
        bottomElement.AddOnHitAction
        ((Collider2D pCollider) =>
        {
            if(pCollider.gameObject.transform.parent.gameObject.tag.Equals("draw_root"))
            {                
                enterObjectCount++;
                Debug.Log("aaaa");
                bottomElement.IsClear = false;
                GameObject.FindGameObjectWithTag("field_bottom").SetColor(m_Color);
            }
        },
        pCollider =>
        {
            if(pCollider.gameObject.transform.parent.gameObject.tag.Equals("draw_root"))
            {
                enterObjectCount--;
                if(enterObjectCount == 0)
                {
                    bottomElement.IsClear = true;
                    GameObject.FindGameObjectWithTag("field_bottom").SetColor(new Color(1, 1, 1));
                }
            }
        });


        // Reset puts the counter, the clear flag and the white colour back, so a count left over
        // from before the reset cannot keep the bottom uncleared.
        RegisterResetDelegate(() =>
        {
            enterObjectCount = 0;
            bottomElement.IsClear = true;
            GameObject.FindGameObjectWithTag("field_bottom").SetColor(new Color(1, 1, 1));
        });


        judgeManager.AddElement(bottomElement);

        var textArea = GameObject.Find("TextArea");
        textArea.transform.position = new Vector3(0, 0.39f);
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
