/*
 * Makes every object tagged check_target an element that tracks how many other check_target
 * objects currently touch it. Its field collider events are removed, and hits are counted by
 * instance ID so each object is counted once. The element is set clear when that count falls back
 * to zero after a contact, and a reset delegate per element zeroes the tracking.
 */
using UnityEngine;

public class Question531 : QuestionBase {

	private const string COLLISION = "Question531_Collision";

	public Question531( ) {

	}

	protected override void Start( ) {
		base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();
        GameObject[] _targets = GameObject.FindGameObjectsWithTag("check_target");
        judgeManager.SetClearCount(true);
        for(int i = 0; i < _targets.Length; i++)
        {
            QuestionElement _element = QuestionElement.Create(_targets[i]);
            // _count and _hitList belong to a single element because they are declared inside the
            // loop and captured by that element's lambdas.
            int _count = 0;
            var _hitList = new System.Collections.Generic.List<int>(); 
            //フィールドとの当たり判定を外す
            _element.AllDeleteColliderEvents();
            _element.AddOnHitAction((Collider2D pCollider)=>
            {
               GameObject _gameObject = pCollider.gameObject;
               int _id = _gameObject.GetInstanceID();
                // Example: objects B and C touch A, giving a count of 2 with A not clear; B
                // leaves, count 1; C leaves, count 0 and A becomes clear.
                if(_gameObject.tag.Equals("check_target") && _hitList.IndexOf(_id) == -1)
                {
                    _hitList.Add(_id);
                    _count += 1;
                    if(_element.IsClear)_element.IsClear = false;
                }
            },(Collider2D pCollider)=>{
                       GameObject _gameObject = pCollider.gameObject;
               int _id = _gameObject.GetInstanceID();
               if(pCollider.gameObject.tag.Equals("check_target") && _hitList.IndexOf(_id) > -1)
               {
                   _hitList.Remove(_id);
                   _count -= 1;
                   if(_count == 0)_element.IsClear = true;
               }
            });
            RegisterResetDelegate(()=>{
                _count = 0;
                _hitList.Clear();
                _element.IsClear = false;
                // Switching the collider off and on makes Unity report the current overlaps again
                // as new enters, so they are re-counted from zero.
                _element.GetComponent<Collider2D>().enabled = false;
                _element.GetComponent<Collider2D>().enabled = true;
            });
            judgeManager.AddElement(_element);
        }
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
