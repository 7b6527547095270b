/*
 * Drives a two-frame kicking prop. When the quest_item enters check_area, sprite and collider
 * switch from frame0 to frame1, and each rigidbody touching the area during the kick is pushed up
 * and left once. A counter stepped by the quest item's update delegate ends the kick after ten
 * steps and shows frame0 again about twenty steps later. Collision ignoring between the quest
 * item, the drawn objects and the prop's collision child is set during the kick and cleared after
 * it. All state lives in captured locals, which the reset delegate restores.
 */
using System.Collections.Generic;
using UnityEngine;

public class Sekitoba : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
        bool _isKicked = false;
        int _frameCounter = 0;
        List<int> _kickedList = new List<int>();
        Vector2 _power = new Vector2(-1000,1000);
        GameObject _checkArea = GameObject.FindGameObjectWithTag ("check_area");
        GameObject _ryohu = GameObject.FindGameObjectWithTag("quest_item");
        GameObject _root = GameObject.Find ("Sekitoba");
        GameObject[] _frame = new GameObject[]{
            _root.transform.FindChild ("frame0").gameObject,
            _root.transform.FindChild ("frame1").gameObject,
        };

        EventTarget _trigger = _checkArea.AddComponent<EventTarget> ();
        Debug.Log (_checkArea + " " + _trigger);
        _trigger.AddOnHitAction ((Collider2D pCollider) =>
        {
            GameObject _obj = pCollider.gameObject;
            int _id = _obj.GetInstanceID();
            // A kick needs _frameCounter at 0. After a kick the counter stops at 30, so only the
            // reset delegate makes another kick possible.
            if (_obj.tag.Equals("quest_item") && !_isKicked && _frameCounter == 0)
            {
                _isKicked = true;
                _frame[0].GetComponent<SpriteRenderer>().enabled = false;
                _frame[1].GetComponent<SpriteRenderer>().enabled = true;
                _frame[0].GetComponent<Collider2D>().enabled = false;
                _frame[1].GetComponent<Collider2D>().enabled = true;

            }
            if (_isKicked)
            {
                Rigidbody2D _body = ExtendUtil.GetRigidbody(_obj);
                // Instance IDs in _kickedList make each object get the impulse once per reset.
                if (_body != null && _kickedList.IndexOf(_id)==-1)
                {
                    Debug.Log("obj = " + _obj);
                    _kickedList.Add(_id);
                    // Multiplying by mass gives every body the same acceleration from AddForce,
                    // whatever its mass.
                    _body.AddForce(_power * _body.mass);
                }
            }
        });   
        bool _isDetectCollision = false;
        EventTarget _ryohuEvent = _ryohu.AddComponent<EventTarget>();
        _ryohuEvent.AddOnUpdateDelegate((pValue) =>
        {
            if (_isKicked)
            {
                _frameCounter++;
                // Step 10 ends the kick, and the next block moves the counter to 11 in the same
                // update. Later updates count it up to 30.
                if(_frameCounter == 10)
                    _isKicked = false;
            }
            if (_frameCounter >= 10 && _frameCounter < 30)
            {
                _frameCounter++;
            }
            else if (_frameCounter == 30)
            {
                // At 30 the counter stops moving, so frame0 is shown again on every later update
                // until reset.
                _frame[0].GetComponent<SpriteRenderer>().enabled = true;
                _frame[1].GetComponent<SpriteRenderer>().enabled = false;
                _frame[0].GetComponent<Collider2D>().enabled = true;
                _frame[1].GetComponent<Collider2D>().enabled = false;
            }
          
            // _isDetectCollision tracks whether ignoring is on, so it is switched only when
            // _isKicked changes: once at the start of a kick and once at its end.
            if (_isKicked && !_isDetectCollision)
            {
                SetCollisionToDrawObject(_ryohu,true);
                ExtendUtil.IgnoreChildlenCollisions(_ryohu,_root.transform.FindChild("collision").gameObject, true);
                _isDetectCollision = true;
            }
            else if (!_isKicked)
            {
                if (_isDetectCollision)
                {
                    SetCollisionToDrawObject(_ryohu,false);
                    ExtendUtil.IgnoreChildlenCollisions(_ryohu, _root.transform.FindChild("collision").gameObject, false);
                    _isDetectCollision = false;
                }
            }
        });
        QuestionBase _basis = Object.FindObjectOfType<QuestionBase>();
        if (_basis != null)
        {
            _basis.RegisterResetDelegate(()=>
            {
                _isKicked = false;
                _frameCounter = 0;
                _kickedList.Clear();
                _frame[0].GetComponent<SpriteRenderer>().enabled = true;
                _frame[1].GetComponent<SpriteRenderer>().enabled = false;
                _frame[0].GetComponent<Collider2D>().enabled = true;
                _frame[1].GetComponent<Collider2D>().enabled = false;
            });
        }
	}

    private void SetCollisionToDrawObject(GameObject pObject,bool pIsIgnore){
        GameObject[] _roots = GameObject.FindGameObjectsWithTag ("draw_root");
        for (int i = 0; i < _roots.Length; i++) {
            ExtendUtil.IgnoreChildlenCollisions (pObject, _roots[i], pIsIgnore);
        }
    }
}
