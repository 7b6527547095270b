/*
 * Loads, runs and tears down one physics puzzle question at a time as a persistent singleton.
 * CreateQuestionAsync waits for the stage BGM asset, loads the question prefab, instantiates it
 * under m_QuestRoot, attaches the matching QuestionBase component and collects the game sprites,
 * then calls onLoad. IsQuestClear and Reset forward to that component, while ClearQuestion
 * destroys it and releases both asset references. Reset raises QuestionReset, which Update lowers
 * again on its periodic tick.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;
public class QuestionManagerScript : SingletonScript<QuestionManagerScript>
{
	// ---------------------- << 定数定義 >> --------------------------- //
	private const string	GAME_ATLAS_PATH		= "Texture/atlas/ui_000017_game";

	private const string PREFAB_PATH			= "Prefab/Question/Question{{id}}";

	// ---------------------- << 変数定義 >> --------------------------- //
	public Transform		m_QuestRoot;
	public QuestionInformation currentQuestion;

	private bool			m_ExecQuestion;
	public bool ExecQuestion	{ get { return m_ExecQuestion; } }
	private GameObject		m_QuestionObject;
	private QuestionBase	m_QuestionScript;
	public QuestionBase MainQuest { get { return m_QuestionScript; } }
	private bool			m_QuestionReset	= false;
	public bool QuestionReset { get{ return m_QuestionReset; } set{ m_QuestionReset = value;} }
	private int				m_Wait			= 0;
	
	private Sprite[]		m_QuestTextSprites;
	public Sprite[] TextSprites { get { return m_QuestTextSprites; } }

	private GameAsset				m_CurrnetQuestionAsset;
	private GameAsset				m_QuestTextSpritesAsset;


	#region	||======================= UNITY FUNCTIONS =======================||
	// Awake is called when the script instance is being loaded.
	void Awake()
	{
		// Only the registered instance survives; duplicates created by later scenes destroy their
		// own GameObject.
		if( this != SingletonScript<QuestionManagerScript>.Instance )
		{
			Destroy( this.gameObject );
			return;
		}

		DontDestroyOnLoad( this.gameObject );

		m_ExecQuestion	= false;
	}

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

		m_Wait++;
		// The counter runs continuously, so a QuestionReset raised by Reset is cleared within at
		// most 31 frames.
		if( m_Wait > 30 ){
			m_Wait = 0;
			m_QuestionReset = false;
		}
	}
	#endregion

	#region	||======================= PUBLIC FUNCTIONS =======================||
	public IEnumerator CreateQuestionAsync( QuestionInformation questionInfo, System.Action onLoad )
	{
		this.currentQuestion = questionInfo;

		GameAsset bgm = StageselectResourceManager.Instance.currentResource.gameBgm;

		// Must run as a coroutine; it yields until the stage BGM has loaded before requesting the
		// prefab.
		while( !bgm.Finished ){
			yield return null;
		}

		//クエストプレハブを取得する
		m_CurrnetQuestionAsset = AssetLoadManager.Instance.GetAsset( questionInfo.questionPrefabInformation );

		while( !m_CurrnetQuestionAsset.Finished )
			yield return null;

		GameObject prefab = m_CurrnetQuestionAsset.Asset as GameObject;

		//クエストを生成する
		this.m_QuestionObject				= (GameObject)GameObject.Instantiate( prefab );
		this.m_QuestionObject.transform.parent	= m_QuestRoot;
		// The behaviour type is found by name, e.g. questionUID 5 resolves to class Question5.
		this.m_QuestionScript				= (QuestionBase)this.m_QuestionObject.AddComponent( System.Type.GetType( "Question" + questionInfo.questionUID ) );
		m_ExecQuestion = true;

		// Maps the 1-based UID onto a menu slot: with QUESTION_NUM 10, UID 12 gives (12-1)%10 = 1.
		GameData.PlayMenuItemIdx = (int)(questionInfo.questionUID - 1) % GameData.QUESTION_NUM;

		//スプライトを取得する
		this.m_QuestTextSpritesAsset	= AssetLoadManager.Instance.GetAsset( SystemAssets.GetSpriteInfo( SystemAssetsEnum.Sprite.Game ) );

		m_QuestTextSprites = new Sprite[ m_QuestTextSpritesAsset.AllAssets.Length ];
		for( int i=0; i<m_QuestTextSpritesAsset.AllAssets.Length; i++ )
		{
			// Entries that are not sprites end up null in the array.
			m_QuestTextSprites[ i ] = m_QuestTextSpritesAsset.AllAssets[ i ] as Sprite;
		}
		
		//クエストが生成し終わったことを報告
		onLoad();
	}

	public bool IsQuestClear()
	{
		if( m_QuestionScript == null ){ return false; }
		return m_QuestionScript.CheckClear();
	}

	public void Reset()
	{
		if( m_QuestionScript == null ){ return; }
		m_QuestionReset	= true;
		m_QuestionScript.ResetQuestion();
	}

	public void ClearQuestion()
	{
		SingletonScript<PhysicsDrawManagerScript>.Instance.Reset();

		Destroy( m_QuestionObject );
		m_QuestionObject	= null;
		m_QuestionScript	= null;
		m_ExecQuestion		= false;

		GameData.PlayMenuItemIdx = -1;

		// Stores whatever ReleaseAssetRef returns in place of the released reference.
		m_QuestTextSpritesAsset = AssetLoadManager.Instance.ReleaseAssetRef( m_QuestTextSpritesAsset );
		m_QuestTextSprites		= null;

		m_CurrnetQuestionAsset = AssetLoadManager.Instance.ReleaseAssetRef( m_CurrnetQuestionAsset );

		// Runs after both references are released so the prefab and sprites can be freed.
		Resources.UnloadUnusedAssets();
	}
	#endregion
}
