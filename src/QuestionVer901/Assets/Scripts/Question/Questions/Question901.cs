/*
 * Registers one QuestionElement on this object with the component's QuestionJudgeManager. Each
 * frame, the element's update delegate counts how many check_target objects report IsExploded
 * through their BombObject. It marks the element clear only when all of them have exploded.
 */
using UnityEngine;

public class Question901 : QuestionBase {

    private const string COLLISION = "Question901_Collision";

    public Question901() {
    }

    // Use this for initialization
    protected override void Start () {
        base.Start();

        //QuestionJudgeManagerのインスタンス化
        QuestionJudgeManager judgeManager = gameObject.GetComponent<QuestionJudgeManager>();

        //オブジェクトを指定して処理を加える
        QuestionElement element = QuestionElement.Create(gameObject);
        // Looked up once here, so targets created or activated later are never counted.
        var checkTargets = GameObject.FindGameObjectsWithTag("check_target");
        element.AddOnUpdateDelegate((numFrame) =>
            {
                int _exploedCount = 0;
                for(int i = 0; i < checkTargets.Length; i++)
                {
                    BombObject _bomb = checkTargets[i].GetComponent<BombObject>();
                    if (_bomb.IsExploded) _exploedCount++;
                }

                // With 4 targets and 3 exploded, 3 != 4 and the element stays unclear. With no
                // targets, 0 == 0 makes it clear.
                element.IsClear = _exploedCount == checkTargets.Length;
            });


        //判定条件としてmanagerに登録
        judgeManager.AddElement(element);

    }
	
	// Update is called once per frame
	protected override void Update () {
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
