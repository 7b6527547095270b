/*
 * Builds one element per clear_target whose clear state is set by hand: collider events are
 * removed, and a ThroughJudgeElement on the same object marks it clear and tints it with m_Color.
 * A reset delegate tints each one white, and check_target gets a line renderer joint.
 */
using UnityEngine;
using UnityEngine.UI;

public class Question618 : QuestionBase {

	private const string COLLISION = "Question618_Collision";

	// Use this for initialization
	protected override void Start () {
		
		base.Start();
		QuestionJudgeManager _mgr = QuestionJudgeManager.Create ();

		GameObject[] _arr = GameObject.FindGameObjectsWithTag ("clear_target");
		GameObject _target = GameObject.FindGameObjectWithTag ("check_target");

		_target.AddComponent<AnchoredJointLineRenderer> ();

		for (int i=0; i<_arr.Length; i++) {

			GameObject _obj = _arr[i];
			QuestionElement _element = QuestionElement.Create(_obj);
			_element.AllDeleteColliderEvents();
			// Each clear_target must carry a ThroughJudgeElement, or the subscription below
			// throws.
			ThroughJudgeElement _through = _obj.GetComponent<ThroughJudgeElement>();
			// Sets IsClear directly, because collider events no longer drive this element.
			_through.onThroghEvents += () => {
				_element.IsClear = true;
				SetHoopColor(_obj, m_Color);
			};

			RegisterResetDelegate(delegate() {
				SetHoopColor(_obj, Color.white);
			});

			_mgr.AddElement(_element);
		}

	}

	private void SetHoopColor(GameObject pRoot, Color pColor){
		SpriteRenderer[] _arr = ExtendUtil.GetComponentList<SpriteRenderer> (pRoot);
		foreach (SpriteRenderer _renderer in _arr) {
			_renderer.color = pColor;
		}
	}
	
	// Update is called once per frame
	protected override void Update () {
		
		base.Update ();
	}
	
	public override bool CheckClear ()
	{
		
		return m_GameClear;
	}
	
	
	public override void ResetQuestion ()
	{
		base.ResetQuestion ();
		
	}
}
