/*
 * Plays a clear effect for a laser-relay puzzle. The kuki object and every check_target part get
 * AnimationNodes, and kuki's starting position is stored. When the existing QuestionElement on the
 * clear_target object clears, kuki fades to transparent while moving 3 units down over 2 seconds,
 * and each part is released to physics and fades, disabling its collider when its fade finishes.
 * Reset delegates stop the animations and put back kinematic state, colors, colliders and kuki's
 * position.
 */
using UnityEngine;

/// <summary>
/// Question622 : ステんレーザーのリレー
/// レーザーのリレーを見て、自分で直していく
/// </summary>
public class Question622 : QuestionBase
{
    private const string COLLISION = "Question622_Collision";

    public Question622() : base(){}

    protected override void Start()
    {
        base.Start();

        AnimationNode _anim = GameObject.Find("kuki").AddComponent<AnimationNode>();
        // Saved so the clear animation can move relative to it and the reset can put kuki back.
        Vector3 _pos = _anim.gameObject.transform.position;

        //回転部分(青 or 赤バー)を取得
		GameObject[] _parts = GameObject.FindGameObjectsWithTag( "check_target" );

        foreach (GameObject _parent in _parts)
        {
            // A local per iteration so each reset delegate keeps its own part.
            GameObject _o = _parent;
            _o.AddComponent<AnimationNode>();
            RegisterResetDelegate(delegate {

                ExtendUtil.GetRigidbody(_o).isKinematic = true;
                _o.GetComponent<AnimationNode>().ClearAnimation();
                _o.GetComponent<SpriteRenderer>().color = m_Color;
                _o.GetComponent<Collider2D>().enabled = true;
    
            });
        }

		// The clear_target object must already carry a QuestionElement; this code only adds a
		// clear action to it.
		QuestionElement _clearElement = GameObject.FindGameObjectWithTag( "clear_target" ).GetComponent<QuestionElement>();
        _clearElement.AddOnClearAction(delegate(GameObject pObject)
		{
			foreach(GameObject _parent in _parts)
			{
                GameObject _o = _parent;
				// These kuki calls run once per part with the same targets.
				_anim.AnimateColor( new Color(1.0f, 1.0f, 1.0f, 0.0f), 2.0f );
				_anim.AnimatePosition( new Vector2( _pos.x, _pos.y - 3f ), 2.0f );
				// Turning off kinematic lets the part fall under physics; the reset delegate turns
				// it back on.
				ExtendUtil.GetRigidbody(_parent).isKinematic = false;
				// The collider is switched off only when the 2-second fade completes.
				_o.GetComponent<AnimationNode>().AnimateColor( new Color32(120, 102, 0, 0), 2.0f, delegate {
		    	    _o.GetComponent<Collider2D>().enabled = false;
		    	} );
			}
		});

        RegisterResetDelegate(delegate {

            //クリアアニメーションを止め、状態を戻す
            _anim.ClearAnimation();
            _anim.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
            _anim.gameObject.transform.position = _pos;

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
