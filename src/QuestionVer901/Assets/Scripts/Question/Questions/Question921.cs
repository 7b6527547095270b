/*
 * Registers one QuestionElement on this object with the component's QuestionJudgeManager. Every
 * frame, the element's update delegate checks each check_target object's ShrivelObject. It marks
 * the element clear only when all of them report IsShriveled.
 */
using UnityEngine;

public class Question921 : QuestionBase {

    private const string COLLISION = "Question921_Collision";

    public Question921() {
    }

    // Use this for initialization
    protected override void Start() {
        base.Start();

        //QuestionJudgeManagerのインスタンス化
        QuestionJudgeManager judgeManager = gameObject.GetComponent<QuestionJudgeManager>();

        //オブジェクトを指定して処理を加える
        QuestionElement element = QuestionElement.Create(gameObject);
        // The target array is captured once by the delegate, so later changes to which objects
        // carry the tag don't affect the count.
        var checkTargets = GameObject.FindGameObjectsWithTag("check_target");
        element.AddOnUpdateDelegate((numFrame) =>
        {
            //ショゾンビの萎縮状況を調べる

            int _shriveledCount = 0;
            for (int i = 0; i < checkTargets.Length; i++)
            {
                ShrivelObject _obj = checkTargets[i].GetComponent<ShrivelObject>();
                if (_obj.IsShriveled) _shriveledCount++;
            }

            // With 5 targets of which 5 are shriveled the element is clear. One unshriveled target
            // makes IsClear false again on the next frame, and an empty array counts as clear.
            element.IsClear = _shriveledCount == checkTargets.Length;
        });


        //判定条件としてmanagerに登録
        judgeManager.AddElement(element);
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
