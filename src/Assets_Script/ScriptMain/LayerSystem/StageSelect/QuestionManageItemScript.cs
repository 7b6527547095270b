/*
 * Builds and refreshes one page of the question-select scroller. Each page holds either an
 * unlocked or a locked prefab instance, loaded through AssetLoadManager in Awake and released in
 * OnDestroy. UpdateItem and SwitchItem choose the kind from GameData unlock and new-appear data,
 * recreating the instance when the kind changes and refreshing it in place otherwise. For the page
 * equal to GameData.PlayStageIndex, a coroutine loads or reuses cached stage resources, plays the
 * menu BGM and fills thumbnails and background. It plays the unlock animation when an open item
 * waits behind a lock item, then fetches clear counts over the network.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using zenvelia.resman;
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;
using UnityEngine;
using UnityEngine.UI;

public class QuestionManageItemScript : MonoBehaviour
{
    /// <summary>
    /// IDLE means no instance exists yet; OPEN and LOCK record which prefab was last created.
    /// During an unlock presentation the state is already OPEN while the front item is still the
    /// lock prefab.
    /// </summary>
    private enum QuestionItem
    {
        IDLE,
        OPEN,
        LOCK,
        UNKNOWN,
    }

    private GameAsset m_QuestionItem = null;
    public GameAsset m_LockQuestionItem = null;

    private Transform m_SelfTrans = null;
    private int m_PageIndex = 0;
    private QuestionItem m_ItemStatus = QuestionItem.IDLE;
    /// <summary>
    /// m_NowItem is the front instance. m_BackItem exists only between OpenAnimeItem and the end of
    /// QuestionOpenAnimation, holding the open prefab behind the lock one. This is why lookups of
    /// the unlock script fall back to m_BackItem when m_NowItem has none.
    /// </summary>
    private RectTransform m_NowItem = null;
    private RectTransform m_BackItem = null;

    private Action m_EndGetInfomationCallback = null;

    /// <summary>
    /// 現在のインデックスを返す
    /// </summary>
    public int PageIndex { get { return m_PageIndex; } }

    #region Callback :
    private void Awake()
    {
        // Each page takes one reference to each prefab here and gives both back in OnDestroy.
        AssetLoadManager loader = AssetLoadManager.Instance;
        m_QuestionItem = loader.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.QuestionSelect_UnlockItem));
        m_LockQuestionItem = loader.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.QuestionSelect_LockItem));
        m_SelfTrans = transform;
        m_ItemStatus = QuestionItem.IDLE;
    }

    private void OnDestroy()
    {
        AssetLoadManager loader = AssetLoadManager.Instance;
        if (m_QuestionItem != null)
        {
            loader.ReleaseAssetRef(m_QuestionItem);
        }
        if (m_LockQuestionItem != null)
        {
            loader.ReleaseAssetRef(m_LockQuestionItem);
        }
    }
    #endregion

    /// <summary>
    /// テレビ画面を更新する
    /// </summary>
    /// <param name="_sd"></param>
    public void UpdateItem(StageComposition.Data _sd)
    {
        // stageUID minus one is compared with page indices such as NewAppearPage and
        // NewAppearPageList; a match starts the unlock presentation.
        if (_sd.stage.stageUID - 1 == GameData.NewAppearPage)
        {
            OpenAnimeItem(_sd);
        }
        else
        {
            SwitchItem(_sd);
        }

        // ゲーム情報の取得
        if (m_ItemStatus == QuestionItem.LOCK)
        {
            UpdateLockItem(_sd);
        }
        else
        {
            // Calling without a callback clears any callback stored by an earlier GetQuestionInfo.
            GetQuestionInfo(_sd);
        }
    }

    /// <summary>
    /// ページが解放するアニメーション演出を入れる
    /// </summary>
    /// <param name="_sd">Sd.</param>
    private void OpenAnimeItem(StageComposition.Data _sd)
    {
        Debug.Log("!!!! OpenAnimeItem ; " + m_ItemStatus.ToString());
        // Every branch ends with a lock item in front and a fresh open item parented behind it at
        // sibling index 0. An empty page creates the lock item, a locked page reuses it, and an
        // open page destroys its open item first.
        if (m_ItemStatus == QuestionItem.IDLE)
        {
            CreateLockItem(_sd);
            m_NowItem.SetParent(m_SelfTrans, false);
            AddItem();
        }
        else if (m_ItemStatus == QuestionItem.LOCK)
        {
            UpdateLockItem(_sd);
            AddItem();
        }
        else
        {
            Destroy(m_NowItem.gameObject);
            m_NowItem = null;
            CreateLockItem(_sd);
            m_NowItem.SetParent(m_SelfTrans, false);
            AddItem();
        }

        // The back item stays hidden until QuestionOpenAnimation activates it.
        m_BackItem.gameObject.SetActive(false);

        // 状態の変更
        m_ItemStatus = QuestionItem.OPEN;
    }

    /// <summary>
    /// テレビ画面をページインデックス指定で更新する
    /// </summary>
    public void SwitchItem(StageComposition.Data _sd, int _pageIndex)
    {
        // m_PageIndex must be set first because UpdateOpenItem, UpdateLockItem and
        // SetCenterItemExec compare it with GameData.PlayStageIndex.
        m_PageIndex = _pageIndex;
        SwitchItem(_sd);
    }

    /// <summary>
    /// テレビ画面を更新する
    /// </summary>
    /// <param name="_sd"></param>
    private void SwitchItem(StageComposition.Data _sd)
    {
        if (_sd.stage.stageUID - 1 == GameData.NewAppearPage)
        {
            Debug.Log("!!!!!! : " + _sd.stage.displayedStageName);
            OpenAnimeItem(_sd);
        }
        else
        {
            // 開放の有無をチェック
            bool checkUnlock = GameData.CheckUnlockQuestion(_sd.stage.displayedStageName);

            // 解放演出前かを判定
            bool isNewAppearPage = false;
            // Pages still queued in NewAppearPageList show as locked even if already unlocked, so
            // the unlock animation can reveal them later.
            foreach (int index in GameData.NewAppearPageList)
            {
                if (index == _sd.stage.stageUID - 1)
                {
                    isNewAppearPage = true;
                }
            }
            if (isNewAppearPage)
            {
                checkUnlock = false;
            }

            // アイテム作成
            if (m_ItemStatus == QuestionItem.IDLE)
            {
                // An empty page creates the matching prefab. Otherwise the instance is replaced
                // only when its kind must change, and refreshed in place when it matches.
                CreateQuestionItem(checkUnlock, _sd);
            }
            else if (NeedChangeItem(checkUnlock))
            {
                Destroy(m_NowItem.gameObject);
                CreateQuestionItem(checkUnlock, _sd);
            }
            else if (checkUnlock)
            {
                UpdateOpenItem(_sd);
            }
            else
            {
                UpdateLockItem(_sd);
            }
        }
    }

    /// <summary>
    /// 新アイテムを追加する
    /// </summary>
    private void AddItem()
    {
        // CreateMenuItemOpen also switches the state to OPEN.
        m_BackItem = CreateMenuItemOpen();
        m_BackItem.SetParent(m_SelfTrans, false);
        m_BackItem.SetSiblingIndex(0);
    }

    /// <summary>
    /// 新しいアイテムの作成
    /// </summary>
    /// <param name="_checkUnlock">開放フラグ</param>
    private void CreateQuestionItem(bool _checkUnlock, StageComposition.Data _sd)
    {
        if (_checkUnlock)
        {
            CreateOpenItem(_sd);
        }
        else
        {
            CreateLockItem(_sd);
        }
        // Instances are created without a parent; parenting with worldPositionStays false keeps
        // the prefab's local layout under this page.
        m_NowItem.SetParent(m_SelfTrans, false);
    }

    /// <summary>
    /// アイテム生成フラグ(新場所で開放していたらアイテム再生成)
    /// </summary>
    /// <param name="_checkUnlock">開放フラグ</param>
    private bool NeedChangeItem(bool _checkUnlock)
    {
        // Example: an unlocked stage on a LOCK item, or a locked stage on an OPEN item, returns
        // true; matching kinds return false.
        if (_checkUnlock && m_ItemStatus != QuestionItem.OPEN)
        {
            return true;
        }
        else if (!_checkUnlock && m_ItemStatus != QuestionItem.LOCK)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 開放した場合の生成処理
    /// </summary>
    private void CreateOpenItem(StageComposition.Data _sd)
    {
        m_NowItem = CreateMenuItemOpen();
        // A new open item at once runs the full information path, including the resource coroutine
        // for the current page.
        SuccessGameClearInfomation(_sd);
    }

    /// <summary>
    /// 開放した場合のアイテムの生成処理
    /// </summary>
    private RectTransform CreateMenuItemOpen()
    {
        // The instance has no parent yet, so callers parent it.
        GameObject go = Instantiate(m_QuestionItem.Asset as GameObject);
        RectTransform rect = go.transform as RectTransform;
        m_ItemStatus = QuestionItem.OPEN;
        return rect;
    }

    /// <summary>
    /// 開放した場合の更新処理
    /// </summary>
    private void UpdateOpenItem(StageComposition.Data _sd)
    {
        try
        {
            // The currently played page passes 9999 as its order and other pages pass their own
            // index: with PlayStageIndex 3, page 3 passes 9999 and page 5 passes 5.
            int order = GameData.PlayStageIndex != m_PageIndex ? m_PageIndex : 9999;
            LayerBaseScript layer = SingletonScript<LayerManagerScript>.Instance.MainLayerScript;
            // Nothing happens unless the main layer is the question-select layer, whose OnClick is
            // wired into the list items.
            if (layer is QuestionSelectLayerScript)
            {
                QuestionSelectLayerScript qsls = layer as QuestionSelectLayerScript;
                List<QuestionInformation> datas = _sd.stage.questions;
                QuestionUnlockListScript quls = m_NowItem.GetComponent<QuestionUnlockListScript>();
                if (quls == null)
                {
                    quls = m_BackItem.GetComponent<QuestionUnlockListScript>();
                }
                quls.CreateItem(_sd, qsls.OnClick, m_PageIndex, GameData.PlayStageIndex == m_PageIndex);
                // Old thumbnails are always dropped. The background comes only from the
                // GameAssetCacheList entry for this stage name and is cleared when none is cached.
                quls.DisposeThumbnail();
                StageselectResource resource = GameData.GameAssetCacheList.GetData(_sd.stage.displayedStageName);
                if (resource == null)
                {
                    quls.DisposeBG();
                }
                else
                {
                    quls.SetBG(_sd, resource, order);
                }
            }
        }
        catch (ArgumentOutOfRangeException e)
        {
            // Out-of-range errors during this refresh are logged and not rethrown.
            Debug.LogError(" *** Exception : " + e);
        }
    }

    #region Question Infomation :
    /// <summary>
    /// 質問ページのゲーム情報を取得
    /// </summary>
    /// <param name="_sd">StageData.</param>
    /// <param name="_callback">Callback.</param>
    public void GetQuestionInfo(StageComposition.Data _sd, Action _callback = null)
    {
        // Locked pages gather nothing and leave the stored callback untouched.
        if (m_ItemStatus == QuestionItem.LOCK)
        {
            return;
        }

        // コールバックを一時保管
        m_EndGetInfomationCallback = _callback;
        SuccessGameClearInfomation(_sd);
    }

    /// <summary>
    /// ゲーム情報の取得コールバック
    /// </summary>
    private void SuccessGameClearInfomation(StageComposition.Data _sd)
    {
        UpdateOpenItem(_sd);
        // UpdateOpenItem runs first so every open page gets a cached background; the coroutine
        // does the rest only for the current page.
        StartCoroutine(SetCenterItemExec(_sd));

    }

    /// <summary>
    /// 中心に画面が来たら動作の実行
    /// </summary>
    /// <returns>The center item.</returns>
    private IEnumerator SetCenterItemExec(StageComposition.Data _sd)
    {
        // The whole body is skipped unless this page is GameData.PlayStageIndex, so for other
        // pages the coroutine ends at once.
        int order = GameData.PlayStageIndex != m_PageIndex ? m_PageIndex : 9999;
        QuestionSelectLayerScript qsls = SingletonScript<LayerManagerScript>.Instance.MainLayerScript as QuestionSelectLayerScript;
        if (m_PageIndex == GameData.PlayStageIndex)
        {
            //  BGの作成
            QuestionUnlockListScript quls = m_NowItem.GetComponent<QuestionUnlockListScript>();
            if (quls == null)
            {
                quls = m_BackItem.GetComponent<QuestionUnlockListScript>();
            }
            StageselectResource resource = GameData.GameAssetCacheList.GetData(_sd.stage.displayedStageName);
            // A cached resource is used without waiting. Otherwise a new StageselectResource loads
            // with the connect view shown, is polled once per frame, and is cached under the
            // stage's display name for later refreshes.
            if (resource != null)
            {
                SingletonScript<SoundManagerScript>.Instance.BGMPlay(resource.menuBgm.Asset as AudioClip);
                SetThumbnail(_sd, resource.thumbnails);
                quls.SetBG(_sd, resource, order);
            }
            else
            {
                qsls.QuestionConnectView(true);
                StageselectResource srsd = new StageselectResource();
                srsd.Load(_sd.stage);

                while (!srsd.IsLoadComplete())
                {
                    yield return null;
                }
                qsls.QuestionConnectView(false);
                SingletonScript<SoundManagerScript>.Instance.BGMPlay(srsd.menuBgm.Asset as AudioClip);
                SetThumbnail(_sd, srsd.thumbnails);
                GameData.GameAssetCacheList.AddCacheList(_sd.stage.displayedStageName, srsd);
                quls.SetBG(_sd, srsd, order);
            }

            // アニメーション演出開始
            if (m_BackItem != null)
            {
                // Only pages prepared by OpenAnimeItem have a back item, so only they animate, and
                // the clear-count fetch waits for the animation to end.
                yield return StartCoroutine(QuestionOpenAnimation(_sd));
            }

            // クリア数を取得
            qsls.QuestionConnectView(true);
            bool checkExec = true;
            // The summary request starts at the first question's questionUID minus one and covers
            // GameData.QUESTION_NUM questions, so the stage needs at least one question. The loop
            // below polls until the network callback clears checkExec.
            QuestionInformation qi = _sd.stage.questions[0];
            SingletonScript<NetworkManagerScript>.Instance.GetStageSummary((int)qi.questionUID - 1, GameData.QUESTION_NUM, () =>
            {
                checkExec = false;
            });
            while (checkExec)
            {
                yield return null;
            }
            qsls.QuestionConnectView(false);
            quls.UpdateClearText(_sd);
        }
    }

    /// <summary>
    /// サムネイルの設定
    /// </summary>
    /// <param name="_sd"></param>
    /// <param name="_data"></param>
    private void SetThumbnail(StageComposition.Data _sd, GameAsset[] _data)
    {
        QuestionUnlockListScript quls = m_NowItem.GetComponent<QuestionUnlockListScript>();
        if (quls == null)
        {
            quls = m_BackItem.GetComponent<QuestionUnlockListScript>();
        }
        // For each index, a thumbnail is set only when both CheckFlag calls pass and the asset is
        // present; other slots are skipped.
        int _length = _data.Length;
        for (int index = 0; index < _length; ++index)
        {
            if (index >= _data.Length)
            {
                break;
            }
            if (!GameData.CheckFlag(_sd.stage.stageUID - 1, index, true, false))
            {
                // ローカルフラグを確認
                continue;
            }
            if (!GameData.CheckFlag(_sd.stage.stageUID - 1, index, false, false))
            {
                // DL完了フラグを確認
                continue;
            }
            if (_data[index] == null)
            {
                continue;
            }
            quls.SetThumbnail(index, _data[index].Asset as Sprite);
        }

        // 情報取得を完了させる。コールバック呼び出し
        if (m_EndGetInfomationCallback != null)
        {
            // For a page that runs QuestionOpenAnimation, the stored callback is invoked here and
            // again when the animation ends.
            m_EndGetInfomationCallback();
        }
    }

    /// <summary>
    /// ゲーム情報の取得を終了する
    /// </summary>
    public void DisposeGameClearInfomation()
    {
        if (m_ItemStatus == QuestionItem.LOCK)
        {
            return;
        }

        // Only the front item is checked, so a page whose front is still the lock prefab returns
        // without disposing anything.
        QuestionUnlockListScript quls = m_NowItem.GetComponent<QuestionUnlockListScript>();
        if (quls == null)
        {
            return;
        }
        quls.DisposeThumbnail();
        quls.SetBGOrder(-1);
        // Once thumbnails are dropped and the background order is reset to -1, UnloadUnusedAssets
        // lets Unity free assets that are no longer referenced.
        Resources.UnloadUnusedAssets();
    }
    #endregion

    #region Lock Item :
    /// <summary>
    /// 開放されていない場合の生成処理
    /// </summary>
    private void CreateLockItem(StageComposition.Data _sd)
    {
        // The instance has no parent yet, so callers parent it. UpdateLockItem runs at once so the
        // lock list is filled before display.
        GameObject go = Instantiate(m_LockQuestionItem.Asset as GameObject);
        m_NowItem = go.transform as RectTransform;
        m_ItemStatus = QuestionItem.LOCK;
        UpdateLockItem(_sd);

    }

    /// <summary>
    /// ロックされている場合の更新処理
    /// </summary>
    private void UpdateLockItem(StageComposition.Data _sd)
    {
        QuestionLockListScript qlls = m_NowItem.GetComponent<QuestionLockListScript>();
        // The second argument tells the lock list whether this page is the currently played one.
        qlls.CreateItem(_sd, GameData.PlayStageIndex == m_PageIndex);
    }
    #endregion

    #region Animation :
    /// <summary>
    /// 質問解禁アニメーション
    /// </summary>
    /// <returns>The open animation.</returns>
    private IEnumerator QuestionOpenAnimation(StageComposition.Data _sd)
    {
        // 1:Overlayedする前に、QuestionUnlockListScriptを消す
        QuestionUnlockListScript quls = m_BackItem.GetComponent<QuestionUnlockListScript>();
        // The open item's menu content is hidden first so it starts hidden when the back item is
        // activated behind the lock item.
        quls.HideMenuItem();
        m_BackItem.gameObject.SetActive(true);
        // The input manager's invalid mode stays on for the whole presentation and is switched off
        // after the swap.
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);

        // 2:キーアニメをさせて、破壊
        QuestionLockListScript qlls = m_NowItem.GetComponent<QuestionLockListScript>();
        qlls.StartKeyBreakAnimation();
        // Polled once per frame until the lock script's KeyAnimation flag clears.
        while (qlls.KeyAnimation)
        {
            Debug.Log("StartKeyBreakAnimation");
            yield return null;
        }
        Debug.Log("!!!!!! Destroy Now Item");
        Destroy(m_NowItem.gameObject);
        m_NowItem = null;

        // 3:表示の入れ替え
        quls.StartMenuItemAnimation(_sd);
        while (quls.MenuItemAnimation)
        {
            Debug.Log("StartMenuItemAnimation");
            yield return null;
        }
        // The back item becomes the front item. Resetting NewAppearPage to -1 stops later
        // UpdateItem calls from rerunning the presentation for this page.
        m_NowItem = m_BackItem;
        m_BackItem = null;
        GameData.NewAppearPage = -1;
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);

        // Runs on the new front open item after input has been restored.
        quls.CheckNextUnlock();

        // 情報取得を完了させる。コールバック呼び出し
        if (m_EndGetInfomationCallback != null)
        {
            m_EndGetInfomationCallback();
        }
    }
    #endregion

    /// <summary>
    /// SD画像ON/OFF切り替え
    /// </summary>
    public bool ViewChange(bool _isOn)
    {
        // Locked pages return false and change nothing; otherwise the front item's unlock script
        // receives the switch and true is returned.
        if (m_ItemStatus == QuestionItem.LOCK)
        {
            return false;
        }

        QuestionUnlockListScript quls = m_NowItem.GetComponent<QuestionUnlockListScript>();
        quls.ViewChange(_isOn);
        return true;
    }
}
