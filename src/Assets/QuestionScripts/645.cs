/*
 * Hooks the Egg's BreakObject so that, when it breaks, the EggEmitter on this question's own
 * object emits at the egg's position. The position is read when the break fires, not when Start
 * runs.
 */
using UnityEngine;

public class Question645 : QuestionBase {
	private const string COLLISION = "Question645_Collision";

	public Question645() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        BreakObject _breakObj = GameObject.Find("Egg").GetComponent<BreakObject>();
        _breakObj.AddOnBreakEvent(() => {            
            gameObject.GetComponent<EggEmitter>().Emit(_breakObj.transform.position);
        });
    }


	// Update is called once per frame
	protected override void Update () {
		base.Update();

	}

	
	public override bool CheckClear() {
		return m_GameClear;
	}
	
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}

}
