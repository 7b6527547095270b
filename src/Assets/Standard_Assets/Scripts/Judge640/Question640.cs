/*
 * Judges whether a check_target object touches both the LeftBar and RightBar triggers. Each bar
 * becomes a trigger-entry element comparing the clear_target and check_target tags, and a
 * check_target hit also tints the matching field bar, found by tag, with m_Color. The reset
 * delegate turns both field bars white again.
 */
using UnityEngine;

/// <summary>
/// Question640 : ステぎたま
/// 二つのobjectに触れれば良い
/// </summary>
public class Question640 : QuestionBase
{
	private const string COLLISION = "Question640_Collision";

	private int m_num;

	public Question640() : base(){}

	protected override void Start()
	{

		base.Start();

        GameObject[] _colliders = new GameObject[2];
        _colliders[0] = GameObject.Find("LeftBar");
        _colliders[1] = GameObject.Find("RightBar");

        // Kept in the same order as the bars so the reset loop can address them by index.
        string[] barTags = new string[] { "field_left", "field_right" };

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        for ( int i = 0; i < 2; i ++ )
		{
            int j = i;
            // Elements are built by index, so LeftBar and RightBar must both exist or Create
            // receives null.
            QuestionElement _element = QuestionElement.Create(_colliders[i], EventTarget.CollisionType.TRIGGER_ENTER, false, 1);
            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");
            _element.AddOnHitAction(delegate(Collider2D col2d) {

                // Only the check_target tag tints a bar; a clear_target hit still reaches the
                // element's own judging but changes no color.
                if(col2d.gameObject.tag == "check_target")
                {

                    // The bar is chosen by the element's object name, so LeftBar tints field_left
                    // and RightBar tints field_right.
                    if(_element.gameObject.name.Equals("LeftBar"))
                    {
                        SetBarColor("field_left", m_Color);
                    }
                    else if(_element.gameObject.name.Equals("RightBar"))
                    {
                        SetBarColor("field_right", m_Color);
                    }

                }
            });
            _manager.AddElement(_element);
        }
		
        RegisterResetDelegate(delegate {

          for(int i = 0; i < 2; i ++)
          {
            SetBarColor(barTags[i], Color.white);
		  }

		});
		
	}

    /// <summary>
    /// Looks up the first object with the tag on each call; that object must have a SpriteRenderer.
    /// </summary>
    private void SetBarColor(string tag, Color pColor)
    {
        GameObject.FindGameObjectWithTag(tag).GetComponent<SpriteRenderer>().color = pColor;
    }

    /// <summary>
    /// Updates the frame.
    /// </summary>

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
