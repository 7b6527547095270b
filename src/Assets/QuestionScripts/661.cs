/*
 * Handles check_target objects that collide with one another. Each gets an EventTarget whose hit
 * action chooses a deferred _action and sets _counter to 2; the update delegate counts down and
 * runs the action at zero. When two check_targets touch, both hide their sprite and collider and
 * become kinematic. A hit by an Untagged object instead turns the target white and lets physics
 * move it. The reset callback clears the flags and shows each target in yellow, kinematic again.
 */
using UnityEngine;

public class Question661 : QuestionBase {
	private const string COLLISION = "Question661_Collision";


	public Question661() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        GameObject[] _objects = GameObject.FindGameObjectsWithTag("check_target");
       
        foreach(GameObject obj in _objects) {
            // Per-object closure state: _isRemoved blocks a second removal, and _counter stays -1
            // while nothing is pending.
            bool _isRemoved = false;
            int _counter = -1;

            System.Action _action = () =>{};
            EventTarget _e = obj.AddComponent<EventTarget>();
            _e.AddOnHitAction(pCollision => {
                string _tag = pCollision.collider.gameObject.tag;
                // A check_target hit replaces any pending Untagged action and restarts the
                // countdown. The captured pCollision supplies the partner object that is hidden
                // along with this one.
                if(_tag.Equals("check_target")) {
                    if(_isRemoved) {
                        return;
                    }
                    _isRemoved = true;
                    _counter = 2;
                    _action = () => {
                        Collider2D col = _e.gameObject.GetComponent<Collider2D>();
                        SpriteRenderer sp = _e.gameObject.GetComponent<SpriteRenderer>();
                        col.enabled = false;
                        sp.enabled = false;
                        _e.gameObject.GetRigidbody().isKinematic = true;

                        col = pCollision.collider.gameObject.GetComponent<Collider2D>();
                        sp = pCollision.collider.gameObject.GetComponent<SpriteRenderer>();
                        col.enabled = false;
                        sp.enabled = false;
                        pCollision.collider.gameObject.GetRigidbody().isKinematic = true;
                    };
                    
                } else if(_tag.Equals("Untagged")) {
                    // Skipped while any action is pending, so an Untagged hit cannot override a
                    // scheduled removal.
                    if(_counter != -1) {
                        return;
                    }
                    
                    _counter = 2;
                    _action = () => {
                        Rigidbody2D _r2D = _e.gameObject.GetRigidbody();

                        _e.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                        _r2D.isKinematic = false;
                    };
              }
            });

            // Trace from _counter = 2: the first update drops it to 1 and the second to 0. The
            // third update runs _action, swaps in an empty action, and leaves _counter at -1.
            _e.AddOnUpdateDelegate(n => {
                if(_counter != -1) {
                    if(_counter == 0) {
                        _action();
                        _action = () => { };
                    }
                   _counter--;
                }
            });

            RegisterResetDelegate(()=> {
                _counter = -1;
                _action = () => { };
                _isRemoved = false;

                SpriteRenderer _s2D = _e.gameObject.GetComponent<SpriteRenderer>();
                Collider2D _col = _e.gameObject.GetComponent<Collider2D>();

                _col.enabled = true;
                _s2D.enabled = true;
                _s2D.color = Color.yellow;
                _e.gameObject.GetRigidbody().isKinematic = true ;
            });
        }

        _manager.SetCollisionClear_Check(EventTarget.CollisionType.COLLISION_ENTER, false);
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
