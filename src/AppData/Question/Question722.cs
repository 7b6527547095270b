/*
 * Marks each object tagged check_area as cleared once its ShrivelObject reports it has shriveled.
 * Start wraps every such object in a QuestionElement, removes its collider events and adds a
 * per-update check. It then registers the element with the QuestionJudgeManager already on this
 * GameObject. CheckClear only reports the base class's m_GameClear flag.
 */
using UnityEngine;

public class Question722 : QuestionBase
{
    private const string COLLISION = "Question722_Collision";

    protected override void Start () 
    {
        base.Start();
        // The manager is fetched from this GameObject, not created, so it must already be attached
        // or AddElement below throws.
        QuestionJudgeManager manager = this.gameObject.GetComponent<QuestionJudgeManager>();
        GameObject[] _flags = GameObject.FindGameObjectsWithTag("check_area");

        foreach(GameObject _ga in _flags)
        {
            QuestionElement _element = QuestionElement.Create(_ga);

            //set check delegate.
            _element.AllDeleteColliderEvents();
            // Looked up once and captured by the delegate, so each check_area object needs a
            // ShrivelObject when Start runs.
            ShrivelObject _s = _element.gameObject.GetComponent<ShrivelObject>();
            _element.AddOnUpdateDelegate(value =>
            {
                if(_s.IsShriveled)
                {
                    _element.IsClear = true;
                }
            });
            manager.AddElement(_element);
        }
    }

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
