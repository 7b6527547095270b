/*
 * Tints five building sprites magenta when the judge manager reports a clear and turns them back
 * to white on reset. CheckClear only returns the inherited m_GameClear flag.
 */
using UnityEngine;

public class Question1002 : QuestionBase
{
    private const string COLLISION = "Question1002_Collision";
    private QuestionElement[] _e;
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager manager = FindObjectOfType(typeof(QuestionJudgeManager)) as QuestionJudgeManager;
        _e = FindObjectsOfType(typeof(QuestionElement)) as QuestionElement[];

        int _buildCount = 5;
        SpriteRenderer[] _sprite = new SpriteRenderer[_buildCount];
        for (int i = 0; i < _buildCount; i++)
        {
            // Objects QUEST_ROOT_BUILD0 to QUEST_ROOT_BUILD4 must all exist and each must have a
            // child at index 0, or this lookup throws.
            _sprite[i] = GameObject.Find("QUEST_ROOT_BUILD" + i).transform.GetChild(0).GetComponent<SpriteRenderer>();
        }

        // Both lambdas capture the same sprite array, so the clear tint and the reset act on the
        // same five renderers.
        manager.RegisterOnGameClearDelegate(() =>
        {
            for (int i = 0; i < _buildCount; i++)
            {
                _sprite[i].color = new Color(1f, 0f, 1f);
            }
        });

        RegisterResetDelegate(() =>
        {
            for (int i = 0; i < _buildCount; i++)
            {
                // Setting white removes the tint, undoing the magenta from the clear delegate.
                _sprite[i].color = new Color(1f, 1f, 1f);
            }
        });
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
