/*
 * Hides the bottom, left and right field objects when a check_target collider triggers the second
 * callback on the quest_item's EventTarget. The first callback is empty. A reset delegate shows
 * and enables the three fields again. The fields are looked up by tag each time rather than
 * cached.
 */
using UnityEngine;
using System;

public class Question1155 : QuestionBase
{
	private const string COLLISION = "Question1155_Collision";

	protected override void Start()
	{
		base.Start();
        EventTarget _eventTarget = GameObject.FindGameObjectWithTag("quest_item").GetComponent<EventTarget>();
        _eventTarget.AddOnHitAction(
            (Collider2D collider) => { },
            collider => {
                // Colliders with any other tag leave the fields unchanged.
                if (!collider.gameObject.tag.Equals("check_target")) return;
                // Only the renderer and collider are turned off, not the GameObject, so the field
                // stays active and the tag lookups in the reset delegate can still find it.
                SetFieldState(GameObject.FindGameObjectWithTag("field_bottom"), false);
                SetFieldState(GameObject.FindGameObjectWithTag("field_left"), false);
                SetFieldState(GameObject.FindGameObjectWithTag("field_right"), false);
            }
        );
        RegisterResetDelegate(() => {
            SetFieldState(GameObject.FindGameObjectWithTag("field_bottom"), true);
            SetFieldState(GameObject.FindGameObjectWithTag("field_left"), true);
            SetFieldState(GameObject.FindGameObjectWithTag("field_right"), true);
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

    /// <summary>
    /// Toggles drawing and collision together, so a hidden field is also passable.
    /// </summary>
    private void SetFieldState(GameObject obj , bool pIsEnable)
    {
        // FindGameObjectWithTag returns null when no active object carries the tag, and that field
        // is then skipped.
        if (obj == null) return;
        obj.GetComponent<SpriteRenderer>().enabled      = pIsEnable;
        obj.GetComponent<Collider2D>().enabled          = pIsEnable;
    }
}
