/*
 * Clears when every check_target object has been broken. An element built on this question's own
 * GameObject, with collider events removed, counts broken BreakObjects on each update. It sets
 * IsClear only when that count equals the number of targets found in Start.
 */
using UnityEngine;

public class Question712 : QuestionBase 
{
    private const string COLLISION = "Question712_Collision";


    /// <summary>
    /// Called by Unity when program starts.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager manager = QuestionJudgeManager.Create();
        QuestionElement _element = QuestionElement.Create(this.gameObject);
        // Found once in Start, so objects tagged later are never counted.
        GameObject[] _allows = GameObject.FindGameObjectsWithTag("check_target");

        //remove unused method.
        _element.AllDeleteColliderEvents();

        _element.AddOnUpdateDelegate(pFrame =>
        {
            int _clear = 0;
            foreach(GameObject _o in _allows)
            {
                BreakObject _b = _o.GetComponent<BreakObject>();

                if (_b.IsBreak)
                {
                    _clear++;
                }
            }
            // Reassigned on every update, so it can go back to false. Example: 3 targets with 2
            // broken gives 2 != 3, so not clear. With no targets, 0 == 0 clears at once.
            _element.IsClear = _clear == _allows.Length;
        });

        manager.AddElement(_element);
    }

    /// <summary>
    /// Called by Unity when this object is Update phase.
    /// </summary>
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
