/*
 * Gives every quest_item an AnchoredJointLineRenderer limited to a distance of 4, with order -2.
 * Nothing in this class sets m_GameClear, which CheckClear returns, and the other overrides only
 * forward to the base class.
 */
using UnityEngine;
using TalneLinCore;

public class Question398 : QuestionBase
{
    const string COLLISION = "Question398_Collision";

    public Question398()
    {
    }

    protected override void Start()
    {
        base.Start();

        GameObject[] items = GameObject.FindGameObjectsWithTag("quest_item");
        foreach (GameObject item in items)
        {
            AnchoredJointLineRenderer _joint = item.AddComponent<AnchoredJointLineRenderer>();
            _joint.MaxDistance = 4f;
            _joint.order = -2;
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
