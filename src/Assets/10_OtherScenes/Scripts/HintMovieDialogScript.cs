/*
 * Runs a yes/no hint dialog that cycles through four hint sprites at a fixed interval. When a
 * button is pressed, it plays a close animation, destroys the dialog's whole hierarchy and calls
 * the registered callback. Awake loads the sprites and localized texts and finds the topmost
 * Transform, and OnDestroy releases the sprite references taken in Awake. Input is blocked from
 * the start of the close animation until it ends. RegisterButtonAction must be called before any
 * button press, because the chosen callback is invoked without a null check.
 */
using UnityEngine;
using System.Collections;
using jp.co.zenvelia.resman.res;
using System.Collections.Generic;
//************************************************************************************************
// チュートリアルダイアログのコントロールクラス
//************************************************************************************************
public class HintMovieDialogScript : MonoBehaviour
{
    /// <summary>
    /// Seconds each hint sprite stays on screen before the next one is shown.
    /// </summary>
    public float IMAGE_SWAP_TIME = 1.0f;
    [SerializeField]
    private UnityEngine.UI.Image m_HintImage = null;
    [SerializeField]
    private Animator m_AnimatorScript = null;
    [SerializeField]
    private UnityEngine.UI.Text m_DialogTitle = null;
    [SerializeField]
    private UnityEngine.UI.Text m_DialogTopMsg = null;
    [SerializeField]
    private UnityEngine.UI.Text m_DialogBotMsg = null;

    /// <summary>
    /// The hash is computed once, so Play can use it directly instead of a state name.
    /// </summary>
    readonly int hashClose = UnityEngine.Animator.StringToHash("close");

    private UnityEngine.Events.UnityAction m_YesAction;
    private UnityEngine.Events.UnityAction m_NoAction;

    private List<GameAsset> m_HintSpriteList;
    private int m_HintSpriteIndex;
    private float m_ExecTime;

    //ルートゲームオブジェクト
    private Transform m_RootObject;

    private string m_ButtonParam;

    void Awake()
    {
        m_HintSpriteList = new List<GameAsset>();

        AssetLoadManager loadManager = AssetLoadManager.Instance;
        AssetInformation info;

        info = SystemAssets.GetSpriteInfo(SystemAssetsEnum.Sprite.Hint_Anime_1);
        // Each GetAsset here is paired with a ReleaseAssetRef in OnDestroy, so the list must hold
        // exactly the assets obtained in Awake.
        m_HintSpriteList.Add(loadManager.GetAsset(info));

        info = SystemAssets.GetSpriteInfo(SystemAssetsEnum.Sprite.Hint_Anime_2);
        m_HintSpriteList.Add(loadManager.GetAsset(info));

        info = SystemAssets.GetSpriteInfo(SystemAssetsEnum.Sprite.Hint_Anime_3);
        m_HintSpriteList.Add(loadManager.GetAsset(info));

        info = SystemAssets.GetSpriteInfo(SystemAssetsEnum.Sprite.Hint_Anime_4);
        m_HintSpriteList.Add(loadManager.GetAsset(info));

        m_HintSpriteIndex = 0;
        m_ExecTime = 0;

        m_DialogTitle.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.DIALOG_0);
        m_DialogTopMsg.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.DIALOG_1);
        m_DialogBotMsg.text = SystemLanguageManager.GetText(SystemLanguageManager.TextIndex.DIALOG_2);

        // Shows sprite 0 right away instead of waiting for the first swap interval.
        SetHintSprite();
        SearchRootObject(this.transform);
    }

    void OnDestroy()
    {
        AssetLoadManager loadManager = AssetLoadManager.Instance;
        foreach (GameAsset asset in m_HintSpriteList)
        {
            loadManager.ReleaseAssetRef(asset);
        }

        m_HintSpriteList.Clear();
    }

    /// <summary>
    /// Walks up the parents recursively until it reaches one with no parent. That root Transform is
    /// what gets destroyed on close, taking the whole dialog with it.
    /// </summary>
    private void SearchRootObject(Transform _search)
    {
        if (_search.parent == null)
        {
            m_RootObject = _search;
        }
        else
        {
            SearchRootObject(_search.parent);
        }
    }

    public void OnButtonClick(string _param)
    {
        SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);

        m_ButtonParam = _param;

        // The coroutine is started by name, so this string must match the method name.
        StartCoroutine("CloseAnimationWait");
    }

    private IEnumerator CloseAnimationWait()
    {
        //入力処理を無効化
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
        //閉じる演出表示
        m_AnimatorScript.Play(hashClose);

        // One frame is skipped so the animator has entered the close state before its hash is
        // recorded.
        yield return null;

        int _layerNo = 0;
        AnimatorStateInfo _state = m_AnimatorScript.GetCurrentAnimatorStateInfo(_layerNo);
        int _lastNameHash = _state.fullPathHash;

        //演出実行完了を待つ
        while (this.IsAnimationWait(_layerNo, _lastNameHash))
        {
            yield return null;
        }

        //入力処理を有効にする
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);

        //コールバックをセット。 
        switch(m_ButtonParam)
        {
            // Destroy takes effect at the end of the frame, so the callback still runs while the
            // dialog exists. Any parameter other than "yes" takes the no path.
            case "yes":
                Destroy(m_RootObject.gameObject);
                m_YesAction.Invoke();
                break;
            case "no":
            default:
                Destroy(m_RootObject.gameObject);
                m_NoAction.Invoke();
                break;
        }
    }
    //************************************************************************************************
    // 演出の完了を判定する関数
    // 引数  _LayerNo レイヤー番号
    //       _lastHash 演出の再生前のステートのハッシュ
    //************************************************************************************************
    private bool IsAnimationWait(int _layerNo, int _lastHash)
    {
        AnimatorStateInfo _state = m_AnimatorScript.GetCurrentAnimatorStateInfo(_layerNo);

        // For example, a call that is still in the recorded state at normalizedTime 0.6 returns
        // true, and the coroutine waits another frame.
        return ((_state.fullPathHash == _lastHash) && (_state.normalizedTime < 1.0f));
    }

    //ボタンアクションの登録
    public void RegisterButtonAction(UnityEngine.Events.UnityAction _yes, UnityEngine.Events.UnityAction _no)
    {
        m_YesAction = _yes;
        m_NoAction = _no;
    }

    private void Update()
    {
        m_ExecTime += Time.deltaTime;
        if (m_ExecTime < IMAGE_SWAP_TIME)
        {
            return;
        }
        // Resetting to zero instead of subtracting drops any time beyond the interval, so swaps
        // happen at least IMAGE_SWAP_TIME apart.
        m_ExecTime = 0;

        m_HintSpriteIndex++;
        // Wraps after the fourth sprite, so index 4 goes back to 0.
        if (m_HintSpriteIndex >= m_HintSpriteList.Count)
        {
            m_HintSpriteIndex = 0;
        }

        SetHintSprite();
    }

    //ヒント画像を設定
    private void SetHintSprite()
    {
        // If the asset is not a Sprite, the as cast yields null and null is assigned as the
        // image's sprite.
        m_HintImage.sprite = m_HintSpriteList[m_HintSpriteIndex].Asset as Sprite;
    }
}
