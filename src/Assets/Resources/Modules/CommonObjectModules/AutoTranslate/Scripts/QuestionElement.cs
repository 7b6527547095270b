/*
 * Decides whether the object this component sits on counts as cleared by tracking which matching
 * objects touch it. Init wires EventTarget's collision or trigger callbacks into
 * CallClearJudgement, which sends the configured clear timing to ClearJudgement and the opposite
 * timing to UnClearJudgement. ClearJudgement records the instance IDs of objects whose tag or name
 * pairs with this object's. When the count meets requiredCount it sets the flag to the inverse of
 * the default state and fires the clear-enter listeners. UnClearJudgement undoes this only when
 * isUnavailableOnExit is set. IsClear also requires the rotation window and reads false during the
 * frame in which Reset ran.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class QuestionElement : EventTarget
{
	public enum CompareType
	{
		TAG,
		NAME
	}

	public enum TriggerTiming
	{
		ENTER,
		EXIT
	}

	private bool isClear;

	/// <summary>
	/// Instance IDs of matching objects that are counted. With ignoreAreadyHited set, the same ID
	/// is added again on each hit and is not removed on exit, so the count includes repeats.
	/// </summary>
	private List<int> hitedObjects;

	private CompareType compareType;

	private string myAttribute;

	private string targetAttribute;

	private bool isUnavailableOnExit;

	/// <summary>
	/// True from Reset until the next LateUpdate; during that time hits are not recorded and
	/// IsClear reads false.
	/// </summary>
	private bool isResetFrame;

	/// <summary>
	/// Default clear state. Reaching the required count sets the flag to its inverse, and losing
	/// the count sets the flag back to this value.
	/// </summary>
	private bool clearInit;

	private bool ignoreAreadyHited;

	/// <summary>クリア判定が真になるのに必要なターゲットの個数</summary>
	private int requiredCount;

	/// <summary>必要な数に等しいかそれ以上でクリア判定を行う</summary>
	private bool isAboveRequire;

	/// <summary>クリア判定を行う判定を取る（enter or exit）</summary>
	private TriggerTiming clearTrigger;

	private List<System.Action<GameObject>> onClearEnterEvents;

	private List<System.Action<GameObject>> onClearExitEvents;

	/// <summary>
	/// x is the base angle and y the allowed deviation in degrees for CheckRotation. The default
	/// (0, 360) spans -360 to 360, which every eulerAngles.z value falls within, so by default
	/// rotation imposes no limit.
	/// </summary>
	private Vector2 rotation;

	// ------------------------------------------------------------

	public QuestionElement()
		: base()
	{
		isClear  			= false;
		onClearEnterEvents 	= new List<System.Action<GameObject>>();
		onClearExitEvents  	= new List<System.Action<GameObject>>();
		hitedObjects 		= new List<int>();
		rotation 			= new Vector2(0, 360);
	}

	// ------------------------------------------------------------

	public bool IsClear 
	{
		// Combines the raw flag with the rotation window and the reset frame. The setter writes
		// only the raw flag, so a value set true here can still read false.
		get { return isClear && CheckRotation() && !isResetFrame; }
		set { isClear = value; }
	}

	/// <summary>
	/// Counts stored entries, including repeats of one ID when ignoreAreadyHited is set.
	/// </summary>
	public int HitCount{ get { return hitedObjects.Count; } }

	// ------------------------------------------------------------

	/// <summary>
	/// 指定したGameObjectにQuestionElementを持たせる
	/// </summary>
	/// <param name="pObject">object</param>
	/// <param name="pType">判定方式</param>
	/// <param name="pIsUnavailableOnExit">判定orコリジョン中にクリア判定を行うなら真、クリア判定成立後中に成立条件が満たされなくなるなら真</param>
	/// <param name="pRequiredCount">クリアに必要なターゲットの個数</param>
	public static QuestionElement Create(GameObject pObject, 
	                                     EventTarget.CollisionType pType, 
	                                     bool pIsUnavailableOnExit, 
	                                     int pRequiredCount)
	{
		QuestionElement element = pObject.AddComponent<QuestionElement>();
		element.Init (pType, pIsUnavailableOnExit, pRequiredCount);

		return element;
	}

	public static QuestionElement Create(GameObject pObject, 
	                                     EventTarget.CollisionType pType, 
	                                     bool pIsUnavailableOnExit)
	{
		return Create (pObject, pType, pIsUnavailableOnExit, 1);
	}

	public static QuestionElement Create(GameObject pObject)
	{
		return Create (pObject, 
		               EventTarget.CollisionType.TRIGGER_ENTER, 
		               false, 
		               1);
	}

	// ------------------------------------------------------------

	/// <summary>
	/// QuestionElementを指定したGameObjectにアタッチする
	/// </summary>
	/// <param name="pType">Trigger/collision</param>
	/// <param name="pIsUnavailableOnExit">クリア判定成立中が偽ならは衝突中、真ならトリガ点線y中に効果を受ける</param>
	/// <param name="pRequiredCount">必要ターゲット数（複数衝突でクリア判定を行う場合に使用）</param>
	public void Init(EventTarget.CollisionType pType, 
	                 bool   pIsUnavailableOnExit,
	                 int    pRequiredCount)
	{
		isUnavailableOnExit = pIsUnavailableOnExit;
		requiredCount = pRequiredCount;

		// Init unconditionally resets the compare attributes to these tags, so a custom
		// SetCompareAttribute call must come after Init.
		SetCompareAttribute (CompareType.TAG, "clear_target", "check_target");

		// Relies on enum order: types at or before COLLISION_EXIT get Collision2D callbacks, types
		// after it up to TRIGGER_EXIT get Collider2D callbacks, and later values leave the
		// existing hit actions untouched. InitOnHitAction also empties both clear-listener lists,
		// so AddOnClearAction must be called after Init.
		if(pType <= EventTarget.CollisionType.COLLISION_EXIT){
			InitOnHitAction ((Collision2D pCollision) => { CallClearJudgement (TriggerTiming.ENTER, pCollision.collider.gameObject); },
			                 (Collision2D pCollision) => { CallClearJudgement (TriggerTiming.EXIT, pCollision.collider.gameObject); });
		}else if(pType <= EventTarget.CollisionType.TRIGGER_EXIT){
			InitOnHitAction ((Collider2D pCollider) => { CallClearJudgement (TriggerTiming.ENTER, pCollider.gameObject); },
			                 (Collider2D pCollider) => { CallClearJudgement (TriggerTiming.EXIT, pCollider.gameObject); });
		}

		// Odd underlying enum values are treated as exit types. For those, leaving contact is the
		// clearing event and entering is the un-clearing one; even values do the reverse.
		if((int)pType % 2 == 1){
			clearTrigger = TriggerTiming.EXIT;
		}else{
			clearTrigger = TriggerTiming.ENTER;
		}
	}

	public void Init(EventTarget.CollisionType pType, 
	                 bool pIsUnavailableOnExit)
	{
		Init (pType, pIsUnavailableOnExit, 1);
	}

	public void Init()
	{
		Init (CollisionType.TRIGGER_ENTER, 
		      false, 
		      1);
	}

	// ------------------------------------------------------------

	/// <summary>
	/// 現在の状態から初期化する
	/// </summary>
	public override void Reset ()
	{
		// Restores the default state and empties the hit list. isResetFrame then keeps contacts in
		// this same frame from counting.
		isClear = clearInit;
		isResetFrame = true;
		hitedObjects.Clear ();

		base.Reset ();
	}
	
	// ------------------------------------------------------------

	/// <summary>
	/// 初期のクリア判定を設定する
	/// </summary>
	/// <param name="pIni">true = clear</param>
	public void SetDafaultClearState(bool pIni)
	{
		// Sets both fields so the element takes the new default at once; ClearJudgement later
		// writes its inverse.
		clearInit = pIni;
		isClear   = clearInit;
	}

	public void SetIgnoreAreadyHited(bool pIsIgnore)
	{
		ignoreAreadyHited = pIsIgnore;
	}

	/// <summary>
	/// 比較指標を設定する
	/// </summary>
	/// <param name="pType">比較指標のdataにタグ、又は名前を使用するか</param>
	/// <param name="pMyAttribute">自クラスが持つ指標</param>
	/// <param name="pTargetAttribute">当たり判定を取るオブジェクトが持つ指標</param>
	public void SetCompareAttribute(CompareType pType, 
	                                string pMyAttribute, 
	                                string pTargetAttribute)
	{
		compareType     = pType;
		myAttribute     = pMyAttribute;
		targetAttribute = pTargetAttribute;
	}

	public void SetAboveRequireCount(bool pIsAbove)
	{
		isAboveRequire = pIsAbove;
	}

	public void SetClearRotationLimit(float pBase, float pRange)
	{
		rotation = new Vector2 (pBase, pRange);
	}

	// ------------------------------------------------------------

	/// <summary>
	/// OnCollision ON/EXITにコールするアクションを設定する
	/// </summary>
	/// <param name="pEnterDelegate">衝突中に行う処理</param>
	/// <param name="pExitDelegate">衝突終了後に行う処理</param>
	public void InitOnHitAction(System.Action<Collision2D> pEnterDelegate, System.Action<Collision2D> pExitDelegate)
	{
		// Replaces rather than adds: AllDeleteColliderEvents runs first, and in this class it also
		// empties both clear-listener lists.
		AllDeleteColliderEvents ();
		AddOnHitAction (pEnterDelegate, pExitDelegate);
	}

	/// <summary>
	/// OnTrigger　ON/EXITにコールするアクションを設定する
	/// </summary>
	/// <param name="pEnterDelegate">衝突中に行う処理</param>
	/// <param name="pExitDelegate">衝突終了後に行う処理</param>
	public void InitOnHitAction(System.Action<Collider2D> pEnterDelegate, System.Action<Collider2D> pExitDelegate)
	{
		AllDeleteColliderEvents ();
		AddOnHitAction (pEnterDelegate, pExitDelegate);
	}

	/// <summary>
	/// 衝突判定が成立している時に行う処理を追加する
	/// </summary>
	/// <param name="pEnterDelegate">成立時に行う処理</param>
	/// <param name="pExitDelegate">成立後に行う処理</param>
	public void AddOnClearAction(System.Action<GameObject> pEnterDelegate, System.Action<GameObject> pExitDelegate)
	{
		AddDelegate<GameObject>(onClearEnterEvents, pEnterDelegate);
		AddDelegate<GameObject>(onClearExitEvents,  pExitDelegate);
	}
	public void AddOnClearAction(System.Action<GameObject> pEnterDelegate)
	{
		AddDelegate<GameObject>(onClearEnterEvents, pEnterDelegate);
	}

	// ------------------------------------------------------------

	/// <summary>
	/// 登録されている全ての判定時に起動する処理を削除する
	/// </summary>
	public override void AllDeleteColliderEvents()
	{
		base.AllDeleteColliderEvents ();
		AllDeleteOnClearEvents ();
	}

	public void AllDeleteOnClearEvents()
	{
		onClearEnterEvents.Clear();
		onClearExitEvents.Clear();
	}

	// ------------------------------------------------------------

	/// <summary>
	/// OnCllisionEnterに登録されたイベントを削除する
	/// </summary>
	/// <returns>目的のデリゲートのインデックス or -1 (=none)</returns>
	/// <param name="pDelegate">デリゲート</param>
	public int RemoveClearEnterEvent(System.Action<GameObject> pDelegate)
	{
		return RemoveDelegate<GameObject>(onClearEnterEvents, pDelegate);
	}

	/// <summary>
	/// OnCllisionExitに登録されたイベントを削除する
	/// </summary>
	/// <returns>目的のデリゲートのインデックス or -1 (=none)</returns>
	/// <param name="pDelegate">デリゲート</param>
	public int RemoveClearExitEvent(System.Action<GameObject> pDelegate)
	{
		return RemoveDelegate<GameObject>(onClearExitEvents, pDelegate);
	}

	// ------------------------------------------------------------

	/// <summary>
	/// 指定した角度の判定オブジェクトに接続している場合にクリアステータスを満たす
	/// </summary>
	/// <returns><c>true</c>, 目的の角度を満たしているならば true == convection  <c>false</c> otherwise</returns>
	public bool CheckRotation()
	{
		float rotZ = gameObject.transform.eulerAngles.z;
		float baseRot = rotation.x;
		float range = rotation.y;
		float minRot = baseRot - range;
		float maxRot = baseRot + range;

		// eulerAngles.z lies in [0, 360). When the window dips below zero, angles above 180 become
		// their negative equivalent so they can be compared. Example: base 0 and range 30 give -30
		// to 30; 350 becomes -10 and passes, while 200 becomes -160 and fails.
		if (minRot < 0 && rotZ > 180) {
			rotZ = -Math.Abs (rotZ - 360);
		}

		return rotZ >= minRot && rotZ <= maxRot;
	}

	// ------------------------------------------------------------

	private void LateUpdate()
	{
		if (isResetFrame)
		{
			// Ends the reset window at the end of the frame in which Reset was called.
			isResetFrame = false;
		}
	}

	// ------------------------------------------------------------

	/// <summary>
	/// コリジョンが成立した場合にIsClearを真にする
	/// </summary>
	/// <param name="pObject">Collision enter/exit game object</param>
	public void ClearJudgement(GameObject pObject)
	{
		int hitedID = pObject.GetInstanceID ();

		if(CheckIDPair(pObject))
		{
			// Accepts a new object, or any repeat when ignoreAreadyHited is set.
			if(hitedObjects.IndexOf(hitedID) == -1 || ignoreAreadyHited)
			{
				if(!isResetFrame)
				{
					hitedObjects.Add(hitedID);
					// This local isClear only says whether the threshold is met; the field is
					// written through the property below. In exact mode with requiredCount 2, the
					// second hit clears, while a third makes the count 3 and fires nothing,
					// leaving the flag as it was.
					bool isClear = hitedObjects.Count == requiredCount;

					// Above mode fires the clear listeners again on every hit at or past the
					// threshold.
					if(isAboveRequire){
						isClear = hitedObjects.Count >= requiredCount;
				    }

					if(isClear)
					{
						// With a default state of false this sets the flag true; with a default of
						// true, reaching the count sets it false.
						this.IsClear = !clearInit;

						CallEventListeners<GameObject>(onClearEnterEvents, pObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// コリジョンが終了した場合にIsClearを偽にする
	/// </summary>
	/// <param name="pObject">Collision exit game object</param>
	public void UnClearJudgement(GameObject pObject)
	{
		int hitedID = pObject.GetInstanceID ();

		// Acts only for objects already counted, and only when isUnavailableOnExit is set.
		if(hitedObjects.IndexOf(hitedID) > -1 && isUnavailableOnExit)
		{
			if(!ignoreAreadyHited){ hitedObjects.Remove(hitedID); }
			// In exact mode with requiredCount 2, dropping from 2 to 1 fires. With
			// ignoreAreadyHited the ID stays, the count stays 2, and nothing fires in exact mode.
			bool isClear = !(hitedObjects.Count == requiredCount);

			if(isAboveRequire){
				isClear = hitedObjects.Count < requiredCount;
			}

			if(isClear)
			{
				this.IsClear = clearInit;

				CallEventListeners<GameObject>(onClearExitEvents, pObject);
			}
		}
	}

	public void PreventClearJudge()
	{
		// Lowers only the raw flag. The OnClearBehavior subclasses use this to hold the clear
		// state false during their wait, then set IsClear true.
		IsClear = false;
	}

	// ------------------------------------------------------------

	private bool CheckIDPair(GameObject pTarget)
	{
		string myAtr     = GetAttribute (gameObject);
		string targetAtr = GetAttribute (pTarget);

		// Both sides must match: this object must carry myAttribute and the other object
		// targetAttribute, compared by tag or by name according to compareType.
		return myAtr.Equals (myAttribute) && targetAtr.Equals (targetAttribute);
	}

	private string GetAttribute(GameObject pObject)
	{
		string atr = pObject.tag;

		if(compareType == CompareType.NAME){
			atr = pObject.name;
		}

		return atr;
	}

	// ------------------------------------------------------------

	private void CallClearJudgement(TriggerTiming pTiming, GameObject pObject)
	{
		// Which method runs depends on clearTrigger, so for exit types an enter event un-clears
		// and an exit event clears.
		if(pTiming == clearTrigger){
			ClearJudgement(pObject);
		}else{
			UnClearJudgement(pObject);
		}
	}
}
