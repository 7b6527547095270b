/*
 * Builds the stage-select list as one group object per stage, stacked downward inside this content
 * transform, then scrolls so the current stage sits at the top. CreateScrollList blocks input
 * while the two group prefabs load, then builds the groups, scrolls to GameData.PlayStageIndex and
 * unblocks input. The prefab assets are requested once and kept across rebuilds until OnDestroy
 * releases them. Each group's button carries its stage index as a string. OnClickStage parses it
 * back, records the stage and tap position in GameData and moves to quest selection.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;

/// <summary>
/// ステージ選択のスクロールリスト("HeaderBG/Mask/ScrollView/Content"に付ける)
/// 
/// ステージ構成のstageListの順に、ステージごとのグループを縦に並べる。
/// 先頭のステージはStageSelect_FirstGroup、以降のステージはStageSelect_NextGroupのプレハブから作る。
/// グループにはStageSelectIconScript(年代の画像)とCustomParamButtonScript(タップ)が付いている。
/// </summary>
public class StageSelectScrollListScript : MonoBehaviour
{
	//定数---------------------------------
	private const string GROUP_NAME = "StageGroup_";	// グループのオブジェクト名(後ろにステージのインデックス)

	//描画用変数---------------------------
	private RectTransform m_SelfTrans = null;
	/// <summary>
	/// Held for the object's lifetime; CreateScrollList requests them only while they are null.
	/// </summary>
	private GameAsset m_FirstGroupAsset = null;
	private GameAsset m_NextGroupAsset = null;
	private List<RectTransform> m_GroupList = new List<RectTransform>();
	private List<StageSelectIconScript> m_IconList = new List<StageSelectIconScript>();

	//=================================================================
	//関数
	//=================================================================
	private void Awake()
	{
		m_SelfTrans = transform as RectTransform;
	}

	private void OnDestroy()
	{
		// Icon assets are disposed before the prefab references are released.
		DestroyGroups();

		AssetLoadManager loader = AssetLoadManager.Instance;
		if (m_FirstGroupAsset != null)
		{
			m_FirstGroupAsset = loader.ReleaseAssetRef(m_FirstGroupAsset);
		}
		if (m_NextGroupAsset != null)
		{
			m_NextGroupAsset = loader.ReleaseAssetRef(m_NextGroupAsset);
		}
	}

	/// <summary>
	/// ステージのリストを作成する(プレハブのロードを待つ)
	/// </summary>
	public IEnumerator CreateScrollList()
	{
		// 操作無効
		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);

		AssetLoadManager loader = AssetLoadManager.Instance;
		if (m_FirstGroupAsset == null)
		{
			m_FirstGroupAsset = loader.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.StageSelect_FirstGroup));
		}
		if (m_NextGroupAsset == null)
		{
			m_NextGroupAsset = loader.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.StageSelect_NextGroup));
		}
		// Both assets must finish before CreateGroups reads their Asset.
		while (!m_FirstGroupAsset.Finished || !m_NextGroupAsset.Finished)
		{
			yield return null;
		}

		CreateGroups();
		SetScrollIndex(GameData.PlayStageIndex);

		SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
	}

	/// <summary>
	/// クエスト選択から戻った時に、解放状態を反映してリストを作り直す
	/// </summary>
	public IEnumerator ReCreateStageSelectList()
	{
		DestroyGroups();

		// Destroyが反映されるのを待つ
		yield return null;

		yield return StartCoroutine(CreateScrollList());
	}

	/// <summary>
	/// ステージのボタンがタップされた時(_param:stageListのインデックス)
	/// 解放されていればクエスト選択に遷移する
	/// </summary>
	public void OnClickStage(string _param)
	{
		int stageIndex = int.Parse(_param);
		// The parameter is the index written by CreateGroups, so it addresses the same entry in
		// stageList and in m_GroupList.
		StageComposition.Data sd = GameData.Composition.stageList[stageIndex];

		// 解放されていないステージは開かない
		if (!GameData.CheckUnlockQuestion(sd.stage.displayedStageName))
		{
			return;
		}

		SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);

		// クエスト選択の開閉アニメーションの位置(HeaderBG内の座標)
		Vector3 pos = HeaderTrans.InverseTransformPoint(m_GroupList[stageIndex].position);
		GameData.PlayStageIndex = stageIndex;
		GameData.AnimationStartPos = pos;
		GameData.AnimationClosePos = pos;

		SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.QUESTION_SELECT);
	}

	/// <summary>
	/// "HeaderBG"(Content→ScrollView→Mask→HeaderBG)
	/// </summary>
	private Transform HeaderTrans
	{
		get { return m_SelfTrans.parent.parent.parent; }
	}

	/// <summary>
	/// ステージごとのグループを上から並べる
	/// </summary>
	private void CreateGroups()
	{
		List<StageComposition.Data> stageList = GameData.Composition.stageList;
		float posY = 0.0f;

		for (int i = 0; i < stageList.Count; i++)
		{
			StageComposition.Data sd = stageList[i];
			GameAsset groupAsset = (i == 0) ? m_FirstGroupAsset : m_NextGroupAsset;

			GameObject go = Instantiate(groupAsset.Asset as GameObject) as GameObject;
			go.name = GROUP_NAME + i.ToString();
			RectTransform rt = go.transform as RectTransform;
			rt.SetParent(m_SelfTrans, false);
			rt.anchoredPosition = new Vector2(0.0f, -posY);
			// Each group's top sits at the sum of the heights above it. With heights 300, 200 and
			// 200, the groups land at 0, -300 and -500, and the content becomes 700 tall.
			posY += rt.sizeDelta.y;

			// 年代の画像
			StageSelectIconScript icon = go.GetComponent<StageSelectIconScript>();
			icon.SetIconImage(sd);
			m_IconList.Add(icon);

			// タップ(解放されていないステージは押せない)
			CustomParamButtonScript button = go.GetComponent<CustomParamButtonScript>();
			button.ButtonArgs = i.ToString();
			button.ClickEvent = OnClickStage;
			// Locked stages get a disabled button, and OnClickStage checks the lock again as well.
			button.interactable = GameData.CheckUnlockQuestion(sd.stage.displayedStageName);

			m_GroupList.Add(rt);
		}

		// スクロール範囲
		m_SelfTrans.sizeDelta = new Vector2(m_SelfTrans.sizeDelta.x, posY);
	}

	/// <summary>
	/// 作成したグループを削除する
	/// </summary>
	private void DestroyGroups()
	{
		// The null checks skip entries whose objects Unity has already destroyed.
		foreach (StageSelectIconScript icon in m_IconList)
		{
			if (icon != null)
			{
				icon.DisposeIconAsset();
			}
		}
		foreach (RectTransform rt in m_GroupList)
		{
			if (rt != null)
			{
				Destroy(rt.gameObject);
			}
		}
		// Clearing both lists lets CreateGroups start again from index 0, so list indices keep
		// matching stageList.
		m_IconList.Clear();
		m_GroupList.Clear();
	}

	/// <summary>
	/// _indexのステージが先頭に見える位置までスクロールする
	/// </summary>
	private void SetScrollIndex(int _index)
	{
		Vector2 pos = m_SelfTrans.anchoredPosition;
		// Moves the content up by the group's offset: a group at -500 gives a content y of 500,
		// which brings that group to the top of the view.
		pos.y = -m_GroupList[_index].anchoredPosition.y;
		m_SelfTrans.anchoredPosition = pos;
	}
}
