/*
 * Builds and configures a QuestionElement on this object from Inspector values once the quest
 * starts. OnEnable, only in game, queues Init as a start delegate on the QuestionBase of the
 * object tagged quest_main. Init resolves the target attribute and required count, then creates
 * the element and sets its compare, count, default-state, delay and rotation options. It then
 * binds each OnClearBehavior here, registers collider-toggling reset delegates and hands the
 * element to the QuestionJudgeManager.
 */
using System;
using UnityEngine;


public class QuestionElementObject : MonoBehaviour
{
	// インスペクターから設定する項目 -----------------------------
	public GameObject target;
	public String targetAttribute;
	public QuestionElement.CompareType compareAttribute;	
	public EventTarget.CollisionType collisionType;
	public bool autoCountRequireCount;
	public int requireCount = 1;
	public float requireCountRatio = 1.0f;
	public bool useRotationLimit;
	public float rotationLimitBase;
	public float rotationLimitRange;
	public bool isUnavailableOnExit;
	public bool defaultClearState;
	public bool isAboveCount;
	public bool ignoreAreadyHit;
	public bool delayCollisionEnter;

	private QuestionJudgeManager mManager;
	private QuestionElement mElement;

	// ---------------------------------------------------

	/// <summary>
	/// Inits the on enable.
	/// シーンのInit後にクリアジャッジマネージャを探す必要があるので、遅延
	/// </summary>
	private void OnEnable()
	{
		if(!ExtendUtil.IsInGame()){ return; }

		QuestionBase question  = GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>();
		question.RegisterStartDelegate(() => 
		{
		    Init ();		
		});
	}
	
	private void Init()
	{
		GameObject quest = GameObject.FindGameObjectWithTag("quest_main");
		mManager = quest.GetComponent<QuestionJudgeManager>();

		// ターゲットのタグを専用変数に入れる
		if(target != null){ targetAttribute = GetGameObjectAttribute (target); }

		// ターゲットの数を数えて、クリア指定を書き込む
		if(autoCountRequireCount && compareAttribute == QuestionElement.CompareType.TAG){
			requireCount = GameObject.FindGameObjectsWithTag (targetAttribute).Length;
		}

		// Elementを作成し、値を入力する
		mElement = QuestionElement.Create (gameObject, collisionType, isUnavailableOnExit, (int) (requireCount * requireCountRatio));
		// Must follow Create, whose Init resets the compare tags. This object's own attribute is
		// read the same way as the target's.
		mElement.SetCompareAttribute(compareAttribute, GetGameObjectAttribute (gameObject), targetAttribute);
		mElement.SetAboveRequireCount (isAboveCount);
		mElement.SetDafaultClearState (defaultClearState);
		mElement.isDelayCollisionEnter = delayCollisionEnter;

		if(useRotationLimit){
			mElement.SetClearRotationLimit (rotationLimitBase, rotationLimitRange);
		}

		// Runs after Create because Create's Init empties the element's clear listeners, which
		// would discard anything the behaviors had added earlier.
		InitOnClearBehaviors();
		SetColliderReset ();

		// 作成したElementを管理クラスに送る
		mManager.AddElement(mElement);
	}

	// ------------------------------------------------------------
	
	/// <summary>
	/// 自身に付けられている比較指標（名前or Tag)を取得する
	/// </summary>
	/// <returns>要求される指標名</returns>
	/// <param name="pObject">指標を持つ（受け取る）GameObject</param>
	private string GetGameObjectAttribute(GameObject pObject)
	{
		string atr = string.Empty;

		switch(compareAttribute){
		case QuestionElement.CompareType.NAME:
			atr = pObject.name;
			break;
		case QuestionElement.CompareType.TAG:
			atr = pObject.tag;
			break;
		}

		return atr;
	}

	// ------------------------------------------------------------

	/// <summary>
	/// Resetの瞬間に持たせたオブジェクトのコライダーをOFFにしてOnを前フレームで行う。
	/// コライダーをリセットすることで、リセット時おける物体の移動でも反応が返る。
	/// </summary>
	private void SetColliderReset()
	{
		Collider2D[] colliders = gameObject.GetComponentList<Collider2D> ();

		foreach(Collider2D _collider in colliders)
		{
			// The QuestionBase comes from the manager's object, which is the same quest_main
			// object; each closure keeps its own collider.
			QuestionBase manager = mManager.gameObject.GetComponent<QuestionBase> ();
			manager.RegisterResetDelegate(() => 
			                                 {
				                                 _collider.enabled = false;
				                                 _collider.enabled = true;
			                                 });
		}
	}

	// ------------------------------------------------------------

	/// <summary>
	/// 管理クラスを作成する or 取ってくる
	/// </summary>
	/// <returns>管理クラス</returns>
	private QuestionJudgeManager InitQuestionJudgeManager()
	{
		GameObject quest = GameObject.FindGameObjectWithTag("quest_main");
		QuestionJudgeManager manager = quest.GetComponent<QuestionJudgeManager>();

		// Adds and initializes a manager on the quest object only when none exists; an existing
		// one is returned unchanged.
		if(manager == null)
		{
			manager = quest.AddComponent<QuestionJudgeManager>();
			manager.Init(quest);
		}

		return manager;
	}

	// ------------------------------------------------------------

	private void InitOnClearBehaviors()
	{
		// Binds only the OnClearBehavior components on this same GameObject, each receiving the
		// element.
		OnClearBehavior[] behaviors = gameObject.GetComponents<OnClearBehavior>();

		foreach(OnClearBehavior behavior in behaviors){
			behavior.Init (mElement);
		}
	}
}
