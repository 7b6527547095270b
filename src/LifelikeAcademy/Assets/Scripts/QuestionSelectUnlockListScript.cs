/*
 * Builds the grid of question items for one stage page and manages the overlays and background
 * around it. CreateItem clears earlier items and creates a cleared, not-cleared or tutorial-mask
 * prefab for each question, five to a row. Each clickable item goes into m_ScriptList, which
 * UpdateClearText, SetClearPeople, SetThumbnail, ViewChange and DisposeThumbnail later index or
 * walk. GameData flags decide whether the latter-half cover and the new-question notice appear.
 * Clicking the notice lifts the scroll lock and then either fades the cover or scrolls to the next
 * pending page. StartMenuItemAnimation fades the items in and then the clipped background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using jp.co.zenvelia.resman.res;
using jp.co.lanvivia.physics.data;

public class QuestionUnlockListScript : MonoBehaviour 
{
	#region Const Values
	/// <summary>
	/// Grid slot comes from the running index: index 7 gives row_num 7 % 5 = 2 and column_num 7 / 5
	/// = 1.
	/// </summary>
	private const int ROW_MAX = 5;											// 横に配置できる数
	private readonly Vector3 DEFAULT_POS = new Vector3(-323.0f, 167f, 0f);	// すべて配置するときの基準位置
	/// <summary>
	/// Continuing index 7: x = -323 + 2 * 161.5 = 0 and y = 167 - 1 * 114.5 = 52.5.
	/// </summary>
	private readonly Vector2 DIFF_ITEM = new Vector2(161.5f, 114.5f);		// 隣接するアイテムとの差
	#endregion
	
	#region Fields
	[SerializeField]
	private GameObject m_LatterText = null;
	[SerializeField]
	private GameObject m_LatterTextBG = null;

	[SerializeField]
	private GameObject m_NewQuestionAppearObject = null;
	[SerializeField]
	private Image m_ClipBG = null;
	[SerializeField]
	private SpriteRenderer m_BigBG = null;
	[SerializeField]
	private QuestionBigBGControllerScript m_BigBGControllScript = null;
	[SerializeField]
	private GameObject m_BigBGMaskRoot = null;
	#endregion
	
	#region Private Members
	private Transform m_SelfTrans = null;
	private GameAsset m_ClearItem = null;							// クリアした時のアイテム
	private GameAsset m_NotClearItem = null;						// クリアしていない時のアイテム
	private GameAsset m_TutorialMask = null;						// チュートリアルのはじめのマスク
	/// <summary>
	/// Holds only clickable items, in creation order, so list positions follow loopCnt rather than
	/// the question index; tutorial masks are never added.
	/// </summary>
	private List<QuestionItemBaseScript> m_ScriptList;				// アイテムのスクリプト
	/// <summary>
	/// Shared with ShowMenuItemAnimation; at 1.5 alpha per second each fade phase takes about 0.67
	/// seconds.
	/// </summary>
	private float m_Alpha;
	private float m_FadeSpeed;
	private string m_CurretStageLabel;
	#endregion
	
	#region Properties
	/// <summary>
	/// StartMenuItemAnimation sets this false, then the coroutine sets it true on its first step
	/// and false again once both fades finish.
	/// </summary>
	public bool MenuItemAnimation
	{
		get;
		set;
	}
	#endregion

	private void Awake()
	{
		m_SelfTrans = transform;
		AssetLoadManager alm = AssetLoadManager.Instance;
		// These three asset references stay held until OnDestroy releases them.
		m_ClearItem = alm.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.QuestionSelect_ListItem_Clear));
		m_NotClearItem = alm.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.QuestionSelect_ListItem_NotClear));
		m_TutorialMask = alm.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.QuestionSelect_ListItem_TutorialMask));
		m_ScriptList = new List<QuestionItemBaseScript>();

		m_FadeSpeed = 1.5f;
	}

	private void OnDestroy()
	{
		// Only references that were actually obtained are released, hence the null checks.
		AssetLoadManager alm = AssetLoadManager.Instance;
		if (m_ClearItem != null)
		{
			alm.ReleaseAssetRef(m_ClearItem);
		}
		if (m_NotClearItem != null)
		{
			alm.ReleaseAssetRef(m_NotClearItem);
		}
		if (m_TutorialMask != null)
		{
			alm.ReleaseAssetRef(m_TutorialMask);
		}
	}

	private void Start()
	{
	}
	
	private void Update ()
	{
	}
	
	// アイテムを出す
	public void CreateItem(StageComposition.Data _sd, UnityAction<string> _onClick, int _pageIndex, bool _isCenter)
	{
		// Resets the overlays and empties m_ScriptList before the new items are built.
		DestroyChildItem();
		// index counts every placed question and decides the grid slot and flag lookup; loopCnt
		// counts only clickable items and feeds the button arguments and tutorial arrow.
		int index = 0;
		int loopCnt = 0;

		// ステージ名
		m_CurretStageLabel = _sd.stage.displayedStageName;
		
		foreach (QuestionInformation q in _sd.stage.questions)
		{
			// 何列か
			int row_num = index % ROW_MAX;
			// 何行目か
			int column_num = index / ROW_MAX;
			// The two lookups differ only in the third argument; in tutorial a false isCompleted
			// selects the mask, otherwise isCleared selects the cleared or not-cleared prefab.
			bool isCompleted = GameData.CheckFlag(_sd.stage.stageUID - 1, index, false, false);
			bool isCleared = GameData.CheckFlag(_sd.stage.stageUID - 1, index, true, false);

			// まだ開放されていないチュートリアルの時
			if (GameData.IsTutorial == true && isCompleted == false)
			{
				// The mask fills the same grid slot but gets no click handler, is not listed and
				// does not advance loopCnt.
				GameObject go = Instantiate(m_TutorialMask.Asset as GameObject) as GameObject;
				RectTransform rt = go.transform as RectTransform;
				rt.SetParent(m_SelfTrans, false);
				Vector3 pos = rt.localPosition;
				pos.x = DEFAULT_POS.x + row_num * DIFF_ITEM.x;
				pos.y = DEFAULT_POS.y - column_num * DIFF_ITEM.y;
				rt.localPosition = pos;
				index++;
			}
			// そうでない時
			else
			{
				RectTransform rt = null;
				GameObject go = null;
                QuestionItemBaseScript itemScript = null;

                // クリア済みかどうか
				if (isCleared == true)
				{
					go = Instantiate(m_ClearItem.Asset as GameObject) as GameObject;
					itemScript = go.GetComponent<QuestionClearItemScript>();
				}
				else
				{
					go = Instantiate(m_NotClearItem.Asset as GameObject) as GameObject;
					itemScript = go.GetComponent<QuestionNotClearItemScript>();
				}

				rt = itemScript.transform as RectTransform;
				itemScript.SetQuestionNo(q.displayedQuestionId.ToString());
				itemScript.QuestionButton.ClickEvent = _onClick;
				// Click argument is "page,item", so page 2 with its third clickable item sends
				// "2,2".
				itemScript.QuestionButton.ButtonArgs = _pageIndex.ToString() + "," + loopCnt.ToString();
				m_ScriptList.Add(itemScript);

				// 表示番号の無い問題は番号を消しておく
				if (q.displayedQuestionId == -1) {
					itemScript.SetQuestionNo(string.Empty);
				}

				// Parented without keeping world position, then the local position is overwritten
				// with the grid slot.
				rt.SetParent(m_SelfTrans, false);
				Vector3 pos = rt.localPosition;
				pos.x = DEFAULT_POS.x + row_num * DIFF_ITEM.x;
				pos.y = DEFAULT_POS.y - column_num * DIFF_ITEM.y;
				rt.localPosition = pos;
				index++;
				loopCnt++;
			}
		}

		// チュートリアルの時は最後に出した問題に矢印を出す
		if (GameData.IsTutorial == true && loopCnt > 0 && loopCnt - 1 <= 3)
		{
			QuestionSelectLayerScript qss = SingletonScript<LayerManagerScript>.Instance.MainLayerScript as QuestionSelectLayerScript;
			if (qss != null)
			{
				// The arrow table has four entries, which is why loopCnt is limited to 1 to 4
				// above; loopCnt 3 puts the arrow at x 0.
				float[] arrowPosX = new float[] { -320f, -160f, 0f, 160f };
				qss.SetTutorialArrow(true, new Vector3(arrowPosX[loopCnt - 1], 0f, 0f));
			}
		}

		// NewQuestionAppearObjectをアクティブにするかどうか
		bool isActiveNewQuestion = true;
		// A false flag for the question at HALF_QUESTION_NUM keeps the latter half locked; in
		// tutorial the cover is hidden and the early return skips the notice handling and
		// ViewChange.
		if (GameData.CheckFlag(_sd.stage.stageUID-1, GameData.HALF_QUESTION_NUM, false, false)==false) {
			if (GameData.IsTutorial==true) {
				m_LatterTextBG.SetActive(false);
				return;
			}
			m_LatterTextBG.SetActive(true);
			// Moving to the last sibling draws the cover above the item clones just added.
			m_LatterTextBG.transform.SetSiblingIndex(m_SelfTrans.childCount-1);
			m_LatterText.SetActive(true);
			isActiveNewQuestion = false;
		}else{
			m_LatterTextBG.SetActive(false);
		}

		// The notice is handled only for the centered page: 1 shows it with the cover but no text,
		// 2 is an unlock from clearing a question, and other non-zero values hide both.
		if (_isCenter == true) {
			if (GameData.NewQuestionAppear != 0) {
				if (GameData.NewQuestionAppear==1) {
					m_NewQuestionAppearObject.SetActive(true);

					GameData.IsScrollLock = true;
					m_LatterTextBG.SetActive(true);
					m_LatterText.SetActive(false);

					m_LatterTextBG.transform.SetSiblingIndex(m_SelfTrans.childCount-1);	// リストの中で一番最後の子階層に移動
					m_NewQuestionAppearObject.transform.SetSiblingIndex(m_SelfTrans.childCount-1);	// リストの中で一番最後の子階層に移動
				} else if (GameData.NewQuestionAppear == 2) { // 問題クリアによるロック解除
					m_NewQuestionAppearObject.SetActive(true);
					GameData.IsScrollLock = true;

					// The cover is hidden only when the latter half is already open; otherwise it
					// stays with its text.
					if(isActiveNewQuestion){
						m_LatterTextBG.SetActive(false);
					}
					
					m_NewQuestionAppearObject.transform.SetSiblingIndex(m_SelfTrans.childCount-1);	// リストの中で一番最後の子階層に移動
				}else{
					m_LatterTextBG.SetActive(false);
					m_NewQuestionAppearObject.SetActive(false);
				}
			}
		}else{
			m_NewQuestionAppearObject.SetActive(false);
		}
		
		// Brings the new items and the clipped background into line with the current view mode.
		ViewChange(GameData.IsViewModeOn);
	}

	/*
	 	クリア人数とクリア回数の表示を更新する
	*/
	public void UpdateClearText(StageComposition.Data _sd)
	{
		for (int count = m_ScriptList.Count, i = 0; i < count; i++)
		{
			QuestionItemBaseScript script = m_ScriptList[i];
			// questionUID minus one indexes both the people summary and the clear counts; only
			// cleared items receive a clear count.
			int questionIndex = (int)_sd.stage.questions[i].questionUID - 1;
			script.SetClearPeople(GameData.StageSummary[questionIndex].ToString());

			if (script is QuestionClearItemScript)
			{
				QuestionClearItemScript clearScript = script as QuestionClearItemScript;
				clearScript.SetClearNum(GameData.GetClearCnt(questionIndex).ToString());
			}
		}
	}

	/*
	 	問題クリアによるロック解除があれば表示する
	*/
	public void CheckNextUnlock()
	{
		// Same as the value-2 branch in CreateItem, without touching the latter-half cover.
		if (GameData.NewQuestionAppear == 2) {
			m_NewQuestionAppearObject.SetActive(true);
			GameData.IsScrollLock = true;
			m_NewQuestionAppearObject.transform.SetSiblingIndex(m_SelfTrans.childCount-1);	// リストの中で一番最後の子階層に移動
		}
	}

	/*
	 	背景の色を変える
	*/
	public void ViewChange(bool _isOn)
	{
		foreach(QuestionItemBaseScript script in m_ScriptList)
		{
			script.ChangeViewMode(_isOn);
		}

		// Looked up by the label stored in CreateItem; with nothing cached, only the items change.
		StageselectResource resource = GameData.GameAssetCacheList.GetData(m_CurretStageLabel);
		if (resource==null) {
			return;
		}

		Sprite _src = null;

		// The mask sprite is used only when it exists and view mode is on.
		if (resource.maskForDefaultViewBG==null) {
			_src = resource.defaultViewBG.Asset as Sprite;
		}else{
			if (GameData.IsViewModeOn==true) {
				_src = resource.maskForDefaultViewBG.Asset as Sprite;
			}else{
				_src = resource.defaultViewBG.Asset as Sprite;
			}
		}
		m_ClipBG.sprite = _src;
	}
	
	/*
		背景をセットしていく（1回ごとにセットできる背景は1枚まで）
	  	_sd:データ
	  	_sr:背景（1つのステージで4色存在する）
	*/
	public void SetBG(StageComposition.Data _sd, StageselectResource _sr, int _order) {

		Sprite _src = null;

		// QRで来たときの為に背景が無いかもしれない対応
		// 背景がない時はデフォルト表示の背景にする
		if (_sr.maskForDefaultViewBG==null) {
			_src = _sr.defaultViewBG.Asset as Sprite;
		}else{
			// マスクがかかっているか
			_src = GameData.IsViewModeOn ? _sr.maskForDefaultViewBG.Asset as Sprite : _sr.defaultViewBG.Asset as Sprite;
		}
		
		m_ClipBG.sprite = _src;	// 背景を差し替える
		// Restores visibility after DisposeBG set the color to clear.
		m_ClipBG.color = Color.white;
	}

	public void SetBGOrder(int _order){
	}

	/*
		背景（大きい方）を解放する
	*/
	public void DisposeBG(){
		// Both backgrounds lose their sprite and turn fully transparent.
		m_BigBG.sprite = null;
		m_BigBG.color = Color.clear;
		m_ClipBG.sprite = null;
		m_ClipBG.color = Color.clear;
	}

	// クリア人数を指定
	public void SetClearPeople(int _index, int _num)
	{
		// Indexes past the last clickable item are ignored.
		if (_index >= m_ScriptList.Count)
		{
			return;
		}
		m_ScriptList[_index].SetClearPeople(_num.ToString());
	}
	
	// 作成したアイテムを全部消す
	public void DestroyChildItem()
	{
		// Puts the cover back to visible without its text, the state CreateItem builds on.
		m_LatterTextBG.SetActive(true);
		m_LatterText.SetActive(false);
		m_ScriptList.Clear();
		foreach(Transform child in this.m_SelfTrans)
		{
			// Children are matched by instance name, so only clones of the cleared and not-cleared
			// prefabs are removed and the overlay objects stay; Destroy takes effect at the end of
			// the frame.
			if (child.name == "ui_000056_QuestionListItem_Clear(Clone)" || child.name == "ui_000057_QuestionListItem_NotClear(Clone)")
			{
				Destroy(child.gameObject);
			}
		}
	}

	/*
	 	ネットから取ってきたサムネイルをセットする
	*/
	public void SetThumbnail(int _index, Sprite _sprite)
	{
		m_ScriptList[_index].SetThumbnail(_sprite);
		// Reapplies view mode so the new thumbnail matches the current display.
		ViewChange(GameData.IsViewModeOn);
	}

	/*
	 	ネットから取ってきたサムネイルの解放
	*/
	public void DisposeThumbnail()
	{
		// Thumbnails and counts are emptied but the items stay in m_ScriptList.
		foreach(QuestionItemBaseScript script in m_ScriptList)
		{
			script.DisposeThumbnail();
			script.SetClearPeople(string.Empty);

			if (script is QuestionClearItemScript)
			{
				QuestionClearItemScript clearScript = script as QuestionClearItemScript;
				clearScript.SetClearNum(string.Empty);
			}
		}
	}

	/*
	 	m_NewQuestionAppearObjectクリックで呼ばれる
	*/
	public void OnClickNewQuestionAppear() {
		m_NewQuestionAppearObject.SetActive(false);

		// Input無効を解除
		GameData.IsScrollLock = false;

		// A cleared tutorial takes precedence and returns straight to stage selection.
		if (GameData.TutorialClear == true)
		{
			GameData.TutorialClear = false;
			SingletonScript<LayerManagerScript>.Instance.ChangeStageSelectFromQuestionSelect();
			return;
		}

		// Value 1 fades the cover out; any other value takes the next pending page, first in first
		// out, and scrolls to it.
		if (GameData.NewQuestionAppear == 1) {
			GameData.NewQuestionAppear = 0;

			// カーテンを上げるように順番に消えていく
			StartCoroutine("CurtainFadeOut");
		}else{
			GameData.NewQuestionAppear = 0;

			// 他にも次の問題が開くことがあり得る場合
			if (GameData.NewAppearPageList.Count > 0) {
				GameData.NewAppearPage = GameData.NewAppearPageList[0];
				GameData.NewAppearPageList.RemoveAt(0);

				QuestionSelectLayerScript qss = SingletonScript<LayerManagerScript>.Instance.MainLayerScript as QuestionSelectLayerScript;
				qss.SetScrollTarget(GameData.NewAppearPage);
			}
		}
	}

	IEnumerator CurtainFadeOut(){
		// Input stays disabled until the nested fade coroutine has completed.
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
		yield return StartCoroutine("FaceoutLaterHideObjectAnimation");
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
	}

	/*
	 	ユーザの台詞（LATTERS）をフェードアウト
	*/
	IEnumerator FaceoutLaterHideObjectAnimation()
	{
		float _alpha = 1.0f; // アルファ値
		float _fadeSpeed = 1.5f;  // フェードする速度

		// 透明にするobject
		Image _lg = m_LatterTextBG.GetComponent<Image>();
		
		m_LatterText.SetActive(false);

		// Alpha falls from 1 until it drops below zero, then it is pinned to exactly zero and the
		// cover is deactivated.
		while (_alpha >= 0.0f)
		{
			float _dim   = Mathf.Clamp01(Time.deltaTime * _fadeSpeed);
			_alpha      -= _dim;
			_lg.color         = new Color(0f, 0f, 0f, _alpha);
			yield return null;
		}

		_lg.color         = new Color(0f, 0f, 0f, 0.0f);

		m_LatterTextBG.SetActive(false); // object自体を表示を消す
	}

	public void HideMenuItem()
	{
		// Without an argument, inactive children are not collected and keep their colors.
		Image[] images = this.gameObject.GetComponentsInChildren<Image>();
		foreach (Image image in images)
		{
			// The cover keeps its color so it stays on screen.
			if (image.name == "LatterTextBG")
			{
				continue;
			}
			image.color = Color.clear;
		}
		Text[] texts = this.gameObject.GetComponentsInChildren<Text>();
		foreach (Text text in texts)
		{
			text.color = Color.clear;
		}
	}

	/*
	 	ステージに行くときのメニュー表現　フェードアウト
	*/
	public void StartMenuItemAnimation(StageComposition.Data _sd)
	{
		this.MenuItemAnimation = false;
		StartCoroutine(ShowMenuItemAnimation(_sd));
	}

	private IEnumerator ShowMenuItemAnimation(StageComposition.Data _sd)
	{
		this.MenuItemAnimation = true;

		m_ClipBG.color = Color.clear;

		// Components are collected once, so objects enabled during the fade are not faded.
		Image[] _image = this.gameObject.GetComponentsInChildren<Image>();
		Text[] _text = this.gameObject.GetComponentsInChildren<Text>();
		m_Alpha = 0.0f;
		while (true)
		{
			float _dim   = Mathf.Clamp01(Time.deltaTime * m_FadeSpeed);
			m_Alpha += _dim;
			foreach (Image _tmp in _image)
			{
				// Skipped backgrounds keep their colors; NotClearBG is tinted dark grey while
				// fading in.
				if (_tmp.name == "LatterTextBG"
					|| _tmp.name == "QuestionBG"
					|| _tmp.name == "BigBG")
				{
					continue;
				}
				if (_tmp.name == "NotClearBG") {
					_tmp.color = new Color(0.3f, 0.3f, 0.3f, m_Alpha);
				}else{
					_tmp.color = new Color(1f, 1f, 1f, m_Alpha);
				}
			}
			foreach (Text _tmp in _text)
			{
				_tmp.color = new Color(1f, 1f, 1f, m_Alpha);
			}

			// Alpha can pass 1 on the last step; the loop stops after applying it.
			if (1.0f <= m_Alpha)
			{
				break;
			}
			yield return null;
		}

		// Second phase: the clipped background fades in only after the items finish.
		m_Alpha = 0.0f;
		while (true)
		{
			float _dim   = Mathf.Clamp01(Time.deltaTime * m_FadeSpeed);
			m_Alpha += _dim;
			m_ClipBG.color = new Color(1f, 1f, 1f, m_Alpha);
			
			if (1.0f <= m_Alpha)
			{
				break;
			}
			yield return null;
		}
			// Pins the background to fully opaque white whatever the last step left.
			m_ClipBG.color = Color.white;

		this.MenuItemAnimation = false;
	}
}
