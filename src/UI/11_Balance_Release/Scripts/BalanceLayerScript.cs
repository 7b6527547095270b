/*
 * Shows the balance-app screen: Initialize picks which of two inspector objects to show from the
 * SECRET2 unlock state, then loads an explanation text prefab through the asset manager and
 * parents an instance under this layer. ButtonFunction handles the get and close buttons, and
 * Dispose destroys the text instance and releases the asset. Awake must run before Initialize, and
 * Initialize before Dispose.
 */
using UnityEngine;
using jp.co.zenvelia.resman.res;

public class BalanceLayerScript : LayerBaseScript
{
    public GameObject m_UnlockKey;
    public GameObject m_AllUnloked;
	private TextMesh m_Step1Text;                                   //説明文
	private GameAsset m_Step1Asset;                                 //説明文のアセット
	private AssetLoadManager loadManager;

    public BalanceLayerScript()
    {
  
    }

    protected override void Awake()
    {
        base.Awake();
        loadManager = AssetLoadManager.Instance;
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void Initialize()
    {
        base.Initialize();

        // Exactly one of the two objects is active: the key while SECRET2 is locked, the
        // all-unlocked object once it is unlocked.
        if ( GameData.CheckUnlockQuestion( GameData.QuestionKind.SECRET2 ) )
        {
            m_UnlockKey.SetActive(false);
            m_AllUnloked.SetActive(true);
        }
        else 
        { 
			m_UnlockKey.SetActive(true);
            m_AllUnloked.SetActive(false);
        }
		InitializeText ();
    }

    // テキスト初期化
    public void InitializeText()
	{
		// アセットバンドルから表示用のプレハブを読み込む
		AssetInformation info = SystemAssets.GetUIInfo (SystemAssetsEnum.UI.ItemExplainTextObject);
		// The asset reference is kept so Dispose can pass it to ReleaseAssetRef; each call loads
		// and instantiates a fresh copy.
		m_Step1Asset = loadManager.GetAsset (info);
		m_Step1Text = (Instantiate (m_Step1Asset.Asset as GameObject) as GameObject).GetComponent<TextMesh> ();

		m_Step1Text.fontSize = 25;
		m_Step1Text.lineSpacing = 0.5f;
		m_Step1Text.transform.parent = this.transform;
		m_Step1Text.transform.localPosition = new Vector3(-4.7f, 2.06f, 0f);
        m_Step1Text.GetComponent<Renderer>().enabled = true;
        m_Step1Text.text = OtherStringDataFactory.GetText("t9");
    }

    public void ButtonFunction(ButtonScript.ButtonLabel _label)
    {
        switch (_label)
        {
            case ButtonScript.ButtonLabel.BALANCE_APP_GET:
                // If the app is installed, SECRET1 is unlocked and saved, then the method returns;
                // otherwise only the store opens.
                if (UtilityPlugin.IsInstallApplication("balancekan"))
                {
                    //入力した物理アプリがインストールされている場合、そのアプリを配るのではなく最終的に配りたいアプリを配る
                    GameData.UnlockQuestion( GameData.QuestionKind.SECRET1);
                    GameData.Save();
                    return;
                }
                else
                {
                    //入力した物理アプリがインストールされていない場合、配りたいアプリではなく入力したアプリを配る
                    UtilityPlugin.OpenStore();
                }
                break;
            case ButtonScript.ButtonLabel.BALANCE_CLOSE:
                SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.STAGE_SELECT );
                break;
        }
    }

	public override void Dispose()
	{
		base.Dispose ();

		// リソースの参照を破棄する
		GameObject.Destroy (this.m_Step1Text.gameObject);
		this.m_Step1Text = null;

		this.m_Step1Asset = this.loadManager.ReleaseAssetRef (this.m_Step1Asset);
	}
}
