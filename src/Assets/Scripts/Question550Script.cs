/*
 * Gives every check_target object a joint line renderer and an EventTarget. Contacts with
 * quest_item objects tune that object's SpringJoint2D frequency. A new QuestionJudgeManager then
 * gets a trigger-enter clear check sized to the number of check targets, and each reset puts the
 * frequency back to 0.7.
 */
using UnityEngine;

public class Question550 : QuestionBase
{
    private const string COLLISION = "Question550_Collision";

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        // チェック対象
        GameObject[] l_CheckTargetList = GameObject.FindGameObjectsWithTag("check_target");
        for (int i = 0; i < l_CheckTargetList.Length; i++)
        {
            l_CheckTargetList[i].AddComponent<AnchoredJointLineRenderer>();
            // チェック対象に当たり判定をつける
            EventTarget l_target = l_CheckTargetList[i].AddComponent<EventTarget>();
            // SpringJointを取得
            SpringJoint2D l_joint = l_target.gameObject.GetRigidbody().GetComponent<SpringJoint2D>();
            // The first delegate sets the frequency to 0.7 on a quest_item contact and the second
            // sets it to 1.5. The reset delegate below restores 0.7.
            l_target.AddOnHitAction((Collider2D pCollider) =>
                {
                    GameObject l_gameObject = pCollider.gameObject;
                    if (l_gameObject.tag.Equals("quest_item"))
                    {
                        l_joint.frequency = 0.7f;
                    }
                },
            (Collider2D pCollider) =>
                {
                    GameObject l_gameObject = pCollider.gameObject;
                    if (l_gameObject.tag.Equals("quest_item"))
                    {
                        l_joint.frequency = 1.5f;
                    }
                });

            RegisterResetDelegate(() =>
                {
                    l_joint.frequency = 0.7f;
                });
        }

        QuestionJudgeManager.Create().SetCollisionClear_Check(
            EventTarget.CollisionType.TRIGGER_ENTER,
            true,
            l_CheckTargetList.Length
        );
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
}
