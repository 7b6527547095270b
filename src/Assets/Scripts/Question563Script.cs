/*
 * Relies entirely on QuestionBase for start, update and reset. CheckClear reports m_GameClear,
 * which nothing in this class sets, and GameClear has an empty body.
 */
using UnityEngine;

public class Question563 : QuestionBase
{
    private const string COLLISION = "Question563_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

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

    public void GameClear(GameObject _collider)
    {

    }
}
