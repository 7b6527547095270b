/*
 * Each check_target object becomes an element that clears on touching a clear_target, and it gets
 * a line renderer. On clear, the line is cut, the parent's sprite and collider are switched off
 * and so is the element's own collider; a reset delegate for each element turns these back on.
 * When the manager reports game clear, the normal clear is held back and a sequence runs: the
 * clear_target body flies off, the screen fades to white, ClearEffect is shown, the body is moved
 * away, the fade lifts and, after ClearWait, m_GameClear is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Question588 : QuestionBase 
{
	//===================================================
	// コライダーのイベント
	private const string COLLISION = "Question588_Collision";
	//===================================================
	private FrederiQAnimation mAnimation;
	public Question588() { }
	protected override void Start()
	{
		// 基底クラスで初期化
		base.Start();
		QuestionJudgeManager _manager =  QuestionJudgeManager.Create();

		// 判定に必要なtarget_objにアタッチしなければならないスクリプトはここでアタッチ
		GameObject[] _check_target = GameObject.FindGameObjectsWithTag("check_target");
		for (int i = 0,max = _check_target.Length; i < max; i++) {
			QuestionElement _element = QuestionElement.Create(_check_target[i], EventTarget.CollisionType.TRIGGER_ENTER, false);
			_element.gameObject.AddComponent<AnchoredJointLineRenderer>();
			_element.SetCompareAttribute(QuestionElement.CompareType.TAG,"check_target","clear_target");

			_element.AddOnClearAction((GameObject pObject)=>{
				GameObject _go = _element.gameObject.transform.parent.gameObject;
				// GetComponentList is indexed at 0, so only the first SpriteRenderer and the first
				// Collider2D on the parent are affected.
				_go.GetComponentList<SpriteRenderer>()[0].enabled = false;
				_go.GetComponentList<Collider2D>()[0].enabled = false;
				_element.gameObject.GetComponent<Collider2D>().enabled = false;
				_element.gameObject.GetComponent<AnchoredJointLineRenderer>().Cut();
			});

			RegisterResetDelegate(()=>{
				
				GameObject _go = _element.gameObject.transform.parent.gameObject;
				_go.GetComponentList<SpriteRenderer>()[0].enabled = true;
				_go.GetComponentList<Collider2D>()[0].enabled = true;
				_element.gameObject.GetComponent<Collider2D>().enabled = true;
			});
				
			_manager.AddElement(_element);
		}
			
		_manager.RegisterOnGameClearDelegate(()=>{

			SetIsReceiveInput(false);
			SingletonScript<PhysicsDrawManagerScript>.Instance.ClearDrewObjects();
			_manager.PreventGameClear();
			Rigidbody2D _rigidbody = GameObject.FindGameObjectWithTag("clear_target").GetRigidbody();
			_rigidbody.isKinematic = true;
			GameObject _frederica= _rigidbody.gameObject;
			Collider2D[] colliders = _rigidbody.gameObject.GetComponentList<Collider2D>();
			// Every collider on the body is disabled so it cannot touch anything while it
			// animates.
			foreach(Collider2D i in colliders){
				i.enabled = false;
			}
			GameObject _clearEffect =_manager.gameObject.transform.FindChild("ClearEffect").gameObject;
			GameObject _fade = _manager.gameObject.transform.FindChild("Fade").gameObject;
			AnimationNode _node = _frederica.AddComponent<AnimationNode>();
			_node.AnimatePosition(new Vector3(-1.57f,-9.15f,0),0.5f);
			_node.AnimateRotation(new Vector3(0,0,360),0.5f);
			_node.AnimateScale(new Vector3(3f,3f,1f),0.5f,()=>{
				_fade.SetActive(true);
				AnimationNode _fadeAnim = _fade.GetComponent<AnimationNode>();
				_fadeAnim.AnimateColor(Color.white,0.3f,()=>{
					_clearEffect.SetActive(true);
					// The body is moved to 999,999 while the screen is white, so it is out of view
					// when the fade lifts.
					_frederica.transform.position = new Vector2(999,999);
					_fadeAnim.AnimateColor(new Color(1,1,1,0),0.3f,()=>{
						StartCoroutine(ClearWait());
					});
				});
			});
		});
	}

	/// <summary>
	/// Waits half a second after the fade ends, then restores input and sets m_GameClear, which
	/// CheckClear reports.
	/// </summary>
	IEnumerator ClearWait()
	{
		yield return new WaitForSeconds (0.5f);
		SetIsReceiveInput(true);
		m_GameClear = true;
	}


	protected override void Update()
	{
		// 基底クラスで更新をする
		base.Update();
	}

	/// <summary>
	/// クリア判定をここで記述
	/// </summary>
	/// <returns>もし、クリアならばtrue</returns>
	public override bool CheckClear()
	{
		return m_GameClear;
	}

	/// <summary>
	/// クエスチョンリセット
	/// </summary>
	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
