/*
 * Gives every quest_item an AnchoredJointLineRenderer with a maximum distance of 5. Nothing in
 * this class sets m_GameClear, which CheckClear returns, and the other overrides only forward to
 * the base class.
 */
using UnityEngine;
using TalneLinCore;

public class Question400 : QuestionBase
{
    const string COLLISION = "Question400_Collision";

    public Question400()
    {
    }

    protected override void Start()
    {
        base.Start();
        GameObject[] items = GameObject.FindGameObjectsWithTag("quest_item");
        foreach (GameObject item in items)
        {
            AnchoredJointLineRenderer _joint = item.AddComponent<AnchoredJointLineRenderer>();
            _joint.MaxDistance = 5f;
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
