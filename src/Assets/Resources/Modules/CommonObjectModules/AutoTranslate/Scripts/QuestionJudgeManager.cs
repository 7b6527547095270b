/*
 * Judges whether the current question is solved by polling every registered QuestionElement each
 * frame. It is added to the object tagged "quest_main" by Create, and Init links it to that
 * object's QuestionBase, which supplies the clear countdown and the final GameClear. The
 * SetCollision helpers attach elements to scene objects and register them. When every element
 * reports clear, Update either finishes at once or starts the question's countdown and waits for
 * it. The clear listeners and GameClear then fire once, until Reset clears isAreadyCleared.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class QuestionJudgeManager : MonoBehaviour
{
	private QuestionBase currentQuestion;
	private List<QuestionElement> elements;
	private Action onGameClearListener;

	private GameObject questionTextView;
	private Renderer[] questionTextViewRenderers;

	/// <summary>クリア条件クリア後にクリアカウントを開始する/// </summary>
	private bool isCount;
	/// <summary>クリアカウントの時間表示を行う</summary>
	private bool isShowClearCount;
	/// <summary>クリア判定のクリアを防ぐ</summary>
	private bool isPreventClear;
	/// <summary>重複クリアを禁止する</summary>
	private bool isAreadyCleared;	

	/// <summary>
	/// Starting with an empty list and a no-op delegate means += in RegisterOnGameClearDelegate and
	/// the call in Update never meet a null.
	/// </summary>
	public QuestionJudgeManager()
	{
		elements = new List<QuestionElement>();
		onGameClearListener = () =>{};
	}

	/// <summary>
	/// Throws if no object carries the "quest_main" tag, or if that object has no QuestionBase,
	/// since Init reads it at once.
	/// </summary>
	public static QuestionJudgeManager Create()
	{
		GameObject board = GameObject.FindGameObjectWithTag("quest_main");
		QuestionJudgeManager manager = board.AddComponent<QuestionJudgeManager>();
		manager.Init(board);

		return manager;
	}

	/// <summary>
	/// ゲームクリア時に行う処理を追加
	/// </summary>
	public void RegisterOnGameClearDelegate(Action pDelegate)
	{
		onGameClearListener += pDelegate;
	}

	/// <summary>
	/// クリア判定が成立した際も、ゲームの進行をブロックする
	/// </summary>
	public void PreventGameClear()
	{
		isPreventClear = true;
	}

	/// <summary>
	/// 強制的にステージをクリアにする
	/// </summary>
	public void GameClear()
	{
		currentQuestion.GameClear ();
	}

	// ------------------------------------------------------------

	/// <summary>
	/// クリア判定（一つの物体）を当たり判定のオブジェクトに設定する
	/// </summary>
	/// <returns>追加したQuestionElement</returns>
	/// <param name="pObject">クリア判定で使用するGameObject</param>
	/// <param name="pType">当たり/トリガー判定時にクリア判定が発動するかのタイミングを選ぶ</param>
	/// <param name="pIsCount"> = "クリア後にカウントを行い、一定時間が経過するとクリアを確定させる"</param>
	/// <param name="pAtr0">クリア判定を行うGameObjectの持つ指標</param>
	/// <param name="pAtr1">衝突を行う対象のGameObjectの持つ指標（クリアを満たす条件は、この変数と対象GameObjectのどちらか。）</param>
	/// <param name="pCount">クリアに必要な対象の数</param>
	public QuestionElement SetCollision
	(GameObject pObject,
	 EventTarget.CollisionType pType,
	 bool pIsCount,
	 string pAtr0,
	 string pAtr1,
	 int pCount)
	{
		QuestionElement.CompareType type = QuestionElement.CompareType.TAG;

		// Elements compare by NAME when the object's own name equals pAtr0, and by TAG otherwise.
		if(pObject.name.Equals(pAtr0)){ type = QuestionElement.CompareType.NAME; }
		// This sets a manager-wide flag, so one counted element makes every later full clear go
		// through the countdown; nothing in this method turns it back off.
		if(pIsCount){ SetClearCount (true); }
		
		QuestionElement element = pObject.AddComponent<QuestionElement> ();
		element.Init (pType, pIsCount, pCount);
		element.SetCompareAttribute (type, pAtr0, pAtr1);
		AddElement (element);
	
		return element;
	}

	public QuestionElement SetCollision
	(GameObject pObject,
	 EventTarget.CollisionType pType,
	 bool pIsCount,
	 string pAtr0,
	 string pAtr1)
	{
		return SetCollision (pObject, pType, pIsCount, pAtr0, pAtr1, 1);
	}

	/// <summary>
	/// タグ：clear_targetを持つオブジェクトに清判定を行うQuestionElementを生成してアタッチする
	/// セット方式：OnCollisionEnter2D （二次元）
	/// 比較指標（判定オブジェクトのタグ：check_targetを持つオブジェクト）
	/// 自クラスのAttributeはClearTarget, 判定オブジェクトのAttributeはCheckTargetとして判定を行う
	/// </summary>
	/// <param name="pType">どの衝突方式を使うか</param>
	/// <param name="pIsCount">クリア処理を行ってから２秒経過した後にステージクリアにするか</param>
	/// <param name="pCount">クリア判定が成立させるのに必要なアイテムの数</param>
	public QuestionElement SetCollisionClear_Check(EventTarget.CollisionType pType, bool pIsCount, int pCount)
	{
		GameObject clearObject = GameObject.FindGameObjectWithTag("clear_target");
		return SetCollision (clearObject, pType, pIsCount, "clear_target", "check_target",pCount);
	}

	public QuestionElement SetCollisionClear_Check(EventTarget.CollisionType pType, bool pIsCount)
	{
		return SetCollisionClear_Check (pType, pIsCount, 1);
	}

	/// <summary>
	/// モノをフィールドに当てることでクリア判定が成立するように判定をしかける
	/// 比較指標（判定オブジェクトのタグ: pField）
	/// 自クラスのAttributeはcheck_target, 判定オブジェクトのAttributeはpFieldとして判定を行う
	/// </summary>
	/// <param name="pType">衝突か、トリガーか</param>
	/// <param name="pField">フィールドのタグ</param>
	public QuestionElement SetCollisionToField(EventTarget.CollisionType pType, string pField)
	{
		GameObject field = GameObject.FindGameObjectWithTag ("check_target");
		QuestionElement element = SetCollision (field, pType, false, "check_target", pField);
		// The object passed in when the field condition clears is tinted magenta (1, 0, 1).
		element.AddOnClearAction (pObject =>
		                          		{
		                          			ExtendUtil.SetColor(pObject, new Color(1, 0, 1));
		                          		});

		return element;
	}
	public QuestionElement SetCollisionToField(string pField)
	{
		return SetCollisionToField(EventTarget.CollisionType.COLLISION_ENTER, pField);
	}

	// ------------------------------------------------------------
	
	public void AddElement(QuestionElement pElement)
	{
		elements.Add (pElement);
	}

	public void RemoveElement(QuestionElement pElement)
	{
		int index = elements.IndexOf (pElement);

		// Removing an element that was never added is a no-op.
		if(index > -1){
			elements.Remove (pElement);
		}
	}

	public void ClearQuestionElement()
	{
		elements.Clear ();
	}

	public void SetClearCount(bool pIsShowClearCount)
	{
		isShowClearCount = pIsShowClearCount;
	}

	// ------------------------------------------------------------

	public void Reset()
	{
		// The running countdown is stopped before the elements reset, so a half-finished count
		// cannot clear the restarted question; the flag lets clearing fire again.
		QuitCount ();
		isAreadyCleared = false;

		for(int i = 0; i < elements.Count; i++)
		{
			elements[i].Reset();
		}
	}

	public void SetTextColor(Color pColor)
	{
		for(int i = 0; i < questionTextViewRenderers.Length; i++)
		{
			questionTextViewRenderers[i].material.color = pColor;
		}
	}

	public void SetTextPosition(Vector3 pPosition)
	{
		questionTextView.transform.position = pPosition;
	}

	// ------------------------------------------------------------

	public void Init(GameObject pQuestionObject)
	{
		currentQuestion = pQuestionObject.GetComponent<QuestionBase> ();
		// Makes this manager's Reset run whenever the question itself resets.
		currentQuestion.RegisterResetDelegate (Reset);
		questionTextView = GameObject.Find ("TextArea");
		// One renderer slot is reserved per direct child of "TextArea", which SetTextColor later
		// recolors one by one.
		questionTextViewRenderers = new Renderer[questionTextView.transform.childCount];

		for(int i = 0; i < questionTextView.transform.childCount; i++)
		{
			GameObject child = questionTextView.transform.GetChild (i).gameObject;
			questionTextViewRenderers[i] = child.GetComponent<Renderer>();
		}
	}

	private void Update()
	{
		bool isAllJudge = false;
		int clearCount = 0;

		for(int i = 0; i < elements.Count; i++)
		{
			if(elements[i].IsClear)
			{
				clearCount++;
			}
		}

		// While counting, the question finishes only if every element stays clear; one element
		// losing its clear state stops the countdown.
		if(isCount){
			// count中の処理
			if(clearCount == elements.Count){
				isAllJudge = currentQuestion.IsCountFinish ();
			}else{
				QuitCount ();
			}
		}

		// Example: with three elements all clear and the count shown, the first frame calls
		// StartCount; later frames reach IsCountFinish above. An empty list never starts a clear
		// here.
		if(clearCount == elements.Count && elements.Count > 0){

			if(isShowClearCount){
				StartCount ();
			}else{
				isAllJudge = true;
			}
		}

		// Listeners still run under PreventGameClear; only the GameClear call is skipped.
		if(isAllJudge && !isAreadyCleared){
			isAreadyCleared = true;
			onGameClearListener ();

			if(!isPreventClear){ GameClear (); }
		}
	}

	private void StartCount()
	{
		// The guard keeps the question's countdown from restarting on every frame while all
		// elements stay clear.
		if(!isCount){
			isCount = true;
			currentQuestion.StartCount ();
		}
	}

	private void QuitCount()
	{
		if(isCount){
			isCount = false;
			currentQuestion.QuitCount ();
		}
	}
}
