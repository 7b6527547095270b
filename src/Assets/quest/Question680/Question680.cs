/*
 * Builds one judge with four elements. One is a trigger-exit check on ColliderBottom against an
 * object named BlockBottom. The other three are trigger-enter checks that pair numbered Collider
 * objects, each with a reset delegate that switches its collider off and on.
 */
using UnityEngine;

public class Question680 : QuestionBase {

	private const string COLLISION = "Question680_Collision";

	protected override void Start()
	{
		base.Start ();
        var manager = QuestionJudgeManager.Create();
        GameObject _col_bottom = GameObject.Find("ColliderBottom");
        var _bottomElement = QuestionElement.Create(_col_bottom, EventTarget.CollisionType.TRIGGER_EXIT, true);
        _bottomElement.SetCompareAttribute(QuestionElement.CompareType.NAME, _col_bottom.name, "BlockBottom");
        _bottomElement.SetDafaultClearState(true);
        manager.AddElement(_bottomElement);

        // i is also advanced inside the body, so the three passes pair Collider0 with 1, 2 with 3,
        // and 4 with 5.
        for (int i = 0; i < 6; i++)
        {
            GameObject col = GameObject.Find("Collider" + i);
            i++;
            GameObject col2 = GameObject.Find("Collider" + i);
           var col_trigger = QuestionElement.Create(col, EventTarget.CollisionType.TRIGGER_ENTER, true);
           col_trigger.SetCompareAttribute(QuestionElement.CompareType.NAME, col.name, col2.name);
            manager.AddElement(col_trigger);
            // col_trigger is declared inside the loop, so each delegate captures its own element.
            // Toggling enabled clears that collider's current contacts when the question resets.
            RegisterResetDelegate(() =>
            {
                Collider2D _col = col_trigger.gameObject.GetComponent<Collider2D>();
                _col.enabled = false;
                _col.enabled = true;
            });
        }
        manager.SetClearCount (true);
	}

	protected override void Update () {
		base.Update ();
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
