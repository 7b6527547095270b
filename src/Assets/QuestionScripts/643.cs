/*
 * Judges a spinning check_target. Sixteen objects named "1" to "16" each clear when touched by an
 * object sharing the check target's tag. The check target itself starts cleared and loses that
 * state if it spins too hard. A per-frame delegate adds angular velocity into _v, and passing the
 * limit hides and disables the check_area through SetState(false). The reset callback zeroes _v
 * and the body's angular velocity and shows the check area again.
 */
using UnityEngine;

public class Question643 : QuestionBase {
	private const string COLLISION = "Question643_Collision";

	public Question643() {
	}
	
	// Use this for initialization
	protected override void Start () {
		base.Start();
        QuestionJudgeManager _manager = QuestionJudgeManager.Create();
        _manager.SetTextPosition(new Vector2(0.0f, 0.26f));

        GameObject _check = GameObject.FindGameObjectWithTag("check_target");
        for(int i=0; i<16; i++) {
            GameObject obj = GameObject.Find(string.Empty + (i+1));
            QuestionElement _element = QuestionElement.Create(obj);
            _element.AllDeleteColliderEvents();
            
            // Objects "1" and "2" count as cleared from the start, and the reset callback marks
            // them cleared again.
            if(i == 0 || i == 1) {
                _element.IsClear = true;                
                RegisterResetDelegate(()=> {
                    _element.IsClear = true;
                });
            }
            _element.AddOnHitAction((Collider2D pCollider) => {
                if(!pCollider.gameObject.tag.Equals(_check.tag)) {
                    return;
                }
                _element.IsClear = true;
            });
            _manager.AddElement(_element);
        }
        

        QuestionElement _checkElement = QuestionElement.Create(_check);
        Rigidbody2D _r = _check.GetRigidbody();
        _checkElement.AllDeleteColliderEvents();
        _checkElement.SetDafaultClearState(true);
        float _v = 0.0f;
        int _tick = 0;
        // Worked trace at a steady 100 degrees per second: frame 1 starts a window with _v = 100,
        // frames 2 to 4 add 100 each, and frame 5 reaches 500, failing the check. A window also
        // ends when _v falls to zero or below, or once _tick reaches 60. _tick returns to zero on
        // any frame that begins with _v at zero.
        _checkElement.AddOnUpdateDelegate(pFrame => {
            if(_v > 0.0f) {
                _tick++;
                _v += _r.angularVelocity;

                if(_v >= 500.0f) {
                    _checkElement.IsClear = false;
                    SetState(false);
                    
                }else if(_v <= 0.0f) {
                    _v = 0.0f;
                } else if(_tick >= 60) {
                    _v = 0.0f;
                }
            } else {
                _tick = 0;
            }

            if(_r.angularVelocity > 50.0f && _v == 0.0f) {
                _v = _r.angularVelocity;               
            }
        });
        _manager.AddElement(_checkElement);

        RegisterResetDelegate(() => {
            _v = 0.0f;
            _r.angularVelocity = 0.0f;
            SetState(true);
        });
	}

    /// <summary>
    /// Toggles every SpriteRenderer and Collider2D found under the check_area object together, so
    /// the area is either shown and collidable or neither.
    /// </summary>
    private void SetState(bool pFlag) {
        GameObject _checkArea  = GameObject.FindGameObjectWithTag("check_area");
        SpriteRenderer[] _sprites = _checkArea.GetComponentList<SpriteRenderer>();
        Collider2D[] _colliders = _checkArea.GetComponentList<Collider2D>();
        foreach(SpriteRenderer s in _sprites) {
            s.enabled = pFlag;
        }
        foreach(Collider2D c in _colliders) {
            c.enabled = pFlag;
        }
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
