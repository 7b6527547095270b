/*
 * Uses the general trigger-enter clear check, and also attaches an EventTarget to
 * left_clear_target that sets fire to each left_check_target touching it. A touched object plays
 * its FireEffect child for 5, after which it is hidden, loses its collider and becomes kinematic.
 * Reset stops the effects and brings back every left_check_target.
 */
using UnityEngine;

public class Question540 : QuestionBase {

	private const string COLLISION = "Question540_Collision";

	public Question540( ) {

	}

	protected override void Start( ) {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
         _manager.SetCollisionClear_Check(EventTarget.CollisionType.TRIGGER_ENTER, true);
        GameObject _target = GameObject.FindGameObjectWithTag("left_clear_target");

        EventTarget _event = _target.AddComponent<EventTarget>();
        var _hitList = new System.Collections.Generic.List<int>();
        _event.AddOnHitAction((Collider2D pCollider)=>{
            GameObject _obj = pCollider.gameObject;
            int _id = _obj.GetInstanceID();
            // The instance IDs in _hitList make each object ignite only once until reset clears
            // the list.
            if(_obj.tag.Equals("left_check_target") && _hitList.IndexOf(_id) == -1) 
            {
                _hitList.Add(_id);
                // The object must have a child Fire_Root containing FireEffect; otherwise
                // FindChild returns null and the hit handler throws.
                GameObject _effectRoot= _obj.transform.FindChild("Fire_Root").FindChild("FireEffect").gameObject;
                FireEffect _effect = _effectRoot.GetComponent<FireEffect>();
                _effectRoot.SetActive(true);
                _effect.Play(5f, ()=>{
                    _obj.GetComponent<SpriteRenderer>().enabled = false;
                    _obj.GetComponent<Collider2D>().enabled = false;
                    Rigidbody2D _rigid = ExtendUtil.GetRigidbody(_obj);
                    if(_rigid != null)_rigid.isKinematic = true;
                });
                // One of these delegates is added for each first hit, and each one stops only that
                // object's effect.
                RegisterResetDelegate(()=>{
                    _effect.Stop();
                    _effectRoot.SetActive(false);
                });
            }
        });
        RegisterResetDelegate(()=>{
            _hitList.Clear();
            GameObject[] _targets = GameObject.FindGameObjectsWithTag("left_check_target");
            //フィールドとの当たり判定削除してないので
            for(int i = 0; i < _targets.Length; i++)
            {
                _targets[i].GetComponent<SpriteRenderer>().enabled = true;
                _targets[i].GetComponent<Collider2D>().enabled = true;
                // The rigidbody is null-checked, so targets without one are still made visible and
                // collidable again.
                Rigidbody2D _rigid = ExtendUtil.GetRigidbody(_targets[i]);
                if(_rigid != null)_rigid.isKinematic = false;
            }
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
