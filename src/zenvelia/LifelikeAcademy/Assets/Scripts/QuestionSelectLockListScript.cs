/*
 * Drives a locked entry in the question-select list. CreateItem chooses an overlay from the
 * stage's unlock condition: a shop window when a purchase item is set, otherwise an
 * extended-condition window if one exists, otherwise only the lock key icon. The loaded window
 * asset is kept in a field and released in OnDestroy. A centred item can also show a new-question
 * prompt that locks scrolling until it is clicked, and the click then moves the scroll target to
 * the next queued page. StartKeyBreakAnimation runs a coroutine that flings the key icon away
 * while input is disabled.
 */
using UnityEngine;
using System.Collections;

public class QuestionLockListScript : MonoBehaviour
{
    [SerializeField]
    private GameObject m_LockKeyIcon = null; // 鍵破壊アニメーション

    private Transform m_SelfTrans = null;
    private jp.co.zenvelia.resman.res.GameAsset  m_ExUnlockWindowAsset   = null;
    private jp.co.zenvelia.resman.res.GameAsset  m_ShopInfoWindowAsset   = null;
    private GameObject m_MenuWindow = null;
    private jp.co.lanvivia.physics.data.StageComposition.Data m_StageData = null;

    [SerializeField]
    private GameObject m_NewQuestionAppearObject = null;

    private void Awake()
    {
        m_SelfTrans = this.transform;
    }

    private void OnDestroy()
    {
        jp.co.zenvelia.resman.res.AssetLoadManager al = jp.co.zenvelia.resman.res.AssetLoadManager.Instance;
        // Only assets that were actually loaded are released, and each branch of CreateItem loads
        // at most one of the two.
        if (null != m_ExUnlockWindowAsset)
        {
            m_ExUnlockWindowAsset   = al.ReleaseAssetRef(m_ExUnlockWindowAsset);
        }
        if (null != m_ShopInfoWindowAsset)
        {
            m_ShopInfoWindowAsset   = al.ReleaseAssetRef(m_ShopInfoWindowAsset);
        }

        m_StageData = null;
    }

    /**
     * @brief	アイテム作成
     * @param   _sd     ステージの情報
     */
    public void CreateItem(jp.co.lanvivia.physics.data.StageComposition.Data _sd, bool _isCenter)
    {
        // A window left from an earlier call is destroyed first, so reusing this item for another
        // stage does not stack overlays.
        if (null != m_MenuWindow)
        {
            Destroy(m_MenuWindow);
            m_MenuWindow = null;
        }

        m_StageData = _sd;
        m_LockKeyIcon.SetActive(false);

        // Purchase takes priority: if both purchaseItem and extUnlockCondition are set, only the
        // shop window is created.
        if (null != _sd.unlockCondition.purchaseItem)
        {
            CreateShopMenuWindow(_sd);
        }
        else if (null != _sd.unlockCondition.extUnlockCondition)
        {
            CreateExUnlockMenuWindow(_sd);
        }
        else
        {
            if (null != m_MenuWindow)
            {
                Destroy(m_MenuWindow);
                m_MenuWindow = null;
            }
            // Only stages with neither condition show the key icon, which is the icon the break
            // animation moves.
            m_LockKeyIcon.SetActive(true);
        }

        if (_isCenter == true) {
            // The prompt appears only when NewQuestionAppear is 2, and items that are not centred
            // always hide it.
            if (GameData.NewQuestionAppear == 2) {
                m_NewQuestionAppearObject.SetActive(true);
                GameData.IsScrollLock = true;
                // Moving the prompt to the last sibling index draws it above the menu window that
                // was parented under this transform.
                m_NewQuestionAppearObject.transform.SetSiblingIndex(m_SelfTrans.childCount - 1);
            }
        } else {
            m_NewQuestionAppearObject.SetActive(false);
        }
    }

    /*
     	m_NewQuestionAppearObjectクリックで呼ばれる
    */
    public void OnClickNewQuestionAppear() {
        m_NewQuestionAppearObject.SetActive(false);
        GameData.NewQuestionAppear = 0;
        GameData.IsScrollLock = false;

        // 他にも次の問題が開くことがあり得る場合
        if (GameData.NewAppearPageList.Count > 0) {
            GameData.NewAppearPage = GameData.NewAppearPageList[0];
            GameData.NewAppearPageList.RemoveAt(0);

            // This expects the main layer to be the question-select layer, since that layer
            // receives the page to scroll to.
            QuestionSelectLayerScript qss = SingletonScript<LayerManagerScript>.Instance.MainLayerScript as QuestionSelectLayerScript;
            qss.SetScrollTarget(GameData.NewAppearPage);
        }
    }

    /*
     	拡張条件でアンロックするアイテムの時
    */
    private void CreateExUnlockMenuWindow(jp.co.lanvivia.physics.data.StageComposition.Data _sd)
    {
        jp.co.zenvelia.resman.res.AssetLoadManager al = jp.co.zenvelia.resman.res.AssetLoadManager.Instance;
        m_ExUnlockWindowAsset   = al.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ExUnlockWindow));
        m_MenuWindow = Instantiate(m_ExUnlockWindowAsset.Asset as GameObject) as GameObject;

        RectTransform rt = m_MenuWindow.transform as RectTransform;
        // Passing false keeps the prefab's local layout instead of preserving its world position
        // under this item.
        rt.SetParent(m_SelfTrans, false);

        ExUnlockInfoScript exUnlockInfoScript = m_MenuWindow.GetComponent<ExUnlockInfoScript>();
        exUnlockInfoScript.CreateExUnlockMenuWindow(_sd.unlockCondition.extUnlockCondition);
    }

    /*
     	ショップでアンロックするアイテムの時
    */
    private void CreateShopMenuWindow(jp.co.lanvivia.physics.data.StageComposition.Data _sd)
    {
        jp.co.zenvelia.resman.res.AssetLoadManager al = jp.co.zenvelia.resman.res.AssetLoadManager.Instance;
        m_ShopInfoWindowAsset   = al.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ShopInfoWindow));
        m_MenuWindow = Instantiate(m_ShopInfoWindowAsset.Asset as GameObject) as GameObject;

        RectTransform rt  = m_MenuWindow.transform as RectTransform;
        rt.SetParent(m_SelfTrans, false);

        QuestionSelectLayerScript   _qss = SingletonScript<LayerManagerScript>.Instance.MainLayerScript as QuestionSelectLayerScript;
        ShopInfoScript shopInfoScript   = m_MenuWindow.GetComponent<ShopInfoScript>();
        // The layer's OnBuyButton is passed as the callback, so a purchase made in this window is
        // handled by the question-select layer.
        shopInfoScript.CreateShopMenuWindow(_sd.unlockCondition.purchaseItem, _qss.OnBuyButton);
    }

    public bool KeyAnimation
    {
        get;
        set;
    }

    /**
     * @brief	カギ破壊アニメーション開始
     */
    public void StartKeyBreakAnimation()
    {
        this.KeyAnimation = false;
        StartCoroutine("KeyBreakAnimation");
    }

    /**
     * @brief	カギ破壊アニメーション
     */
    private IEnumerator KeyBreakAnimation()
    {
        // This runs before the first yield, so KeyAnimation is already true when
        // StartKeyBreakAnimation returns, and it goes false once the key has fallen.
        this.KeyAnimation = true;

        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);

        float       _rotate     = 0.0f;
        // Each break uses a random spin in degrees per frame and a random per-frame drift, so the
        // key first pops up or sideways.
        float       _speed      = Random.Range(0.8f, 2.0f);
        Vector3     _direction  = new Vector3
        (
             Random.Range(-0.1f, 0.2f)
            ,Random.Range(0.0f, 0.5f)
            ,0.0f
        );

        RectTransform   _rect   = m_LockKeyIcon.transform as RectTransform;
        while (true)
        {
            _rotate += _speed;
            if (360.0f <= _rotate)
            {
                _rotate = 0.0f;
            }

            Vector3     _pos    = _direction;
            // This acts as gravity, lowering the y step by 1 per second; starting at y 0.5 with
            // deltaTime 0.0167, the key turns downward after about 30 frames.
            _pos.y              += -1.0f * Time.deltaTime;
            _direction          = _pos;

            _rect.position      += _direction;
            _rect.rotation      = Quaternion.Euler(0, 0, _rotate);

            // The loop exits once world y is below -10; until then each pass waits one frame.
            if (-10.0f > _rect.position.y)
            {
                break;
            }    
            yield return 0;
        }

        // Input is re-enabled only after the key has left, so clicks stay blocked for the whole
        // fall.
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);

        this.KeyAnimation = false;
    }
}
