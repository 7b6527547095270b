/*
 * Loads a stage's icon sprite through AssetLoadManager and shows it on the serialized Image. The
 * first SetIconImage call starts the loading coroutine, and later calls reuse the held asset.
 * IsLoadComplete lets callers poll the load, and DisposeIconAsset releases the reference.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using zenvelia.resman;
using jp.co.zenvelia.resman.res;
using jp.co.lanvivia.physics.data;
using UnityEngine.UI;

public class StageSelectIconScript : MonoBehaviour
{
    [SerializeField]
    private Image m_IconImage = null;

    private GameAsset m_IconAsset = null;

    /// <summary>
    /// IconImageのロードが終了しているかを返す
    /// </summary>
    public bool IsLoadComplete
    {
        get
        {
            // Before any load starts, or when the stage has no year image, no asset is held, so
            // this reports false.
            if (m_IconAsset == null)
            {
                return false;
            }
            return m_IconAsset.Finished;
        }
    }
    /// <summary>
    /// StageDataを元にIconImageを取得し、ロードする
    /// </summary>
    public void SetIconImage(StageComposition.Data _data)
    {
        if (m_IconAsset == null)
        {
            // With no year image, no load starts and the icon keeps its current sprite.
            if (_data.stage.yearImage != null)
            {
                StartCoroutine(LoadIconAsset(_data));
            }
        }
        else
        {
            m_IconImage.sprite = m_IconAsset.Asset as Sprite;
        }

    }

    /// <summary>
    /// IconImageを返却し、参照を解放する
    /// </summary>
    public void DisposeIconAsset()
    {
        AssetLoadManager loader = AssetLoadManager.Instance;
        if (m_IconAsset != null)
        {
            loader.ReleaseAssetRef(m_IconAsset);
        }
    }
    /// <summary>
    /// IconImageのロードと設定を行う
    /// </summary>
    private IEnumerator LoadIconAsset(StageComposition.Data _data)
    {
        AssetLoadManager loader = AssetLoadManager.Instance;
        // 操作無効
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
        m_IconAsset = loader.GetAsset(_data.stage.yearImage);
        
        // Waits one frame at a time until the loader reports the asset finished.
        while (!m_IconAsset.Finished)
        {
            yield return null;
        }
        m_IconImage.sprite = m_IconAsset.Asset as Sprite;
        SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
    }
}
