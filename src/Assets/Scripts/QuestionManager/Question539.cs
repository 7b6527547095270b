/*
 * Judges the object tagged clear_target, with its wall collider events removed, by counting the
 * distinct check_target objects that touch it; it is set clear when that count returns to zero.
 * Reset zeroes the count and disables the collider on the object named area. The element's update
 * delegate turns that collider back on at its next call.
 */
using UnityEngine;

public class Question539 : QuestionBase {

	private const string COLLISION = "Question539_Collision";

	public Question539( ) {

	}

	protected override void Start( ) {
		base.Start();
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetClearCount(true);
        // _count and _hitted sit outside the lambdas and are shared by the enter, exit and reset
        // handlers.
        int _count = 0;
        var _hitted = new System.Collections.Generic.List<int>();
        GameObject _target = GameObject.FindGameObjectWithTag("clear_target");
        QuestionElement _element = QuestionElement.Create(_target);
        //壁とのclsiion削除
        _element.AllDeleteColliderEvents();
        //当たり判定の処理
        _element.AddOnHitAction((Collider2D pCollider)=>{
            GameObject _hitObject = pCollider.gameObject;
            int _id = _hitObject.GetInstanceID();
            if(_hitted.IndexOf(_id) == -1 && _hitObject.tag.Equals("check_target"))
            {
                _hitted.Add(_id);
                // This log prints the count before it is incremented, while the exit log prints it
                // after decrementing.
                Debug.Log("ENTER " + _count);
                _count++;
                if(_element.IsClear)_element.IsClear = false;
            }
        },(Collider2D pCollider)=>{

            GameObject _hitObject = pCollider.gameObject;
            int _id = _hitObject.GetInstanceID();
            if(_hitted.IndexOf(_id) > -1 && _hitObject.tag.Equals("check_target"))
            {
                _hitted.Remove(_id);
                _count--;
                Debug.Log("EXIT " + _count);
                if(!_element.IsClear && _count == 0) _element.IsClear = true;
            }
        });
        // Looks up area by name on every call; this pairs with the reset delegate below, which
        // disables the collider that is re-enabled here.
        _element.AddOnUpdateDelegate((int pValue)=>{
            Collider2D _collider = GameObject.Find("area").GetComponent<Collider2D>();
            if(!_collider.enabled)_collider.enabled = true;
        });
        _manager.AddElement(_element);

        RegisterResetDelegate(()=>{
            _count = 0;
            _hitted.Clear();
            Collider2D _structure = GameObject.Find("area").GetComponent<Collider2D>();
            _structure.enabled = false;
        });
	}

	protected override void Update( ) {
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
