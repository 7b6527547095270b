/*
 * Requires collider0 to reach collider1 and collider2 to reach collider3, judged by name through a
 * manager with clear counting turned on.
 */
using UnityEngine;
using TalneLinCore;

public class Question394 : QuestionBase
{
    const string COLLISION = "Question394_Collision";
    public Question394()
    {
    }

    protected override void Start()
    {
        base.Start();
        StandStillObject.InitAll("quest_item");

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);
        for (int i = 0; i < 4; i++)
        {
            // i is incremented here and again by the loop, so the loop runs only twice, with i at
            // 0 and then 2.
            GameObject a = GameObject.Find("collider" + i++);
            GameObject b = GameObject.Find("collider" + i);

            // Only the a object gets an element; b is used just for its name.
            QuestionElement _collider_a = a.AddComponent<QuestionElement>();
            _collider_a.Init(EventTarget.CollisionType.TRIGGER_ENTER, true);
            _collider_a.SetCompareAttribute(QuestionElement.CompareType.NAME, a.name, b.name);
            _manager.AddElement(_collider_a);
        }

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
