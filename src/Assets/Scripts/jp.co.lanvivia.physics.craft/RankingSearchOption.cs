/*
 * Gathers ranking search filters from groups of UI toggles and hands them to RankingFilterManager.
 * Start builds one tag toggle per category tag. Each getter turns the positions of the checked
 * toggles into 1-based codes, or into tag IDs for tags. The date, difficulty, tag and clear-rate
 * getters return an empty list when every toggle is on, while the target getter returns every ID
 * when none is on.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// ランキング検索オプションコントローラー
	/// </summary>
	public class RankingSearchOption : MonoBehaviour
	{
		/// <summary>
		/// トグル [STF][SFC][TUR]
		/// </summary>
		[SerializeField]
		Toggle[]		m_TargetToggles;

		/// <summary>
		/// トグル [今日][今週][今月]
		/// </summary>
		[SerializeField]
		Toggle[]		m_DateToggles;

		/// <summary>
		/// トグル [HARD][NORMAL][EASY]
		/// </summary>
		[SerializeField]
		Toggle[]		m_DifficultyToggles;

		/// <summary>
		/// トグル [タグ情報]
		/// </summary>
		[SerializeField]
		Toggle[]		m_TagToggles;

		/// <summary>
		/// トグル [ステージクリア率]
		/// </summary>
		[SerializeField]
		Toggle[]		m_ClearRateToggles;

		/// <summary>
		/// オブジェクト グループ [カテゴリトグルグループ]
		/// </summary>
		[SerializeField]
		RectTransform	m_TagToggleGroup;

		/// <summary>
		/// オブジェクト プレハブ [カテゴリトグル]
		/// </summary>
		[SerializeField]
		Toggle			m_TagTogglePrefab;


		void Start()
		{
			var _list = CategoryTagManager.GetCategoryTagList();

			// The array set in the inspector is replaced here, so GetTag only sees the generated
			// toggles once Start has run.
			m_TagToggles = new Toggle[_list.Length];

			for(int i = 0; i < _list.Length; i++){
				var _t = Instantiate<Toggle>(m_TagTogglePrefab);
				// The clone is activated explicitly, so the prefab itself can be kept inactive in
				// the scene.
				_t.gameObject.SetActive(true);
				// Passing false keeps the prefab's local layout instead of its world position, so
				// the group's layout can place it.
				_t.transform.SetParent(m_TagToggleGroup, false);

				// The prefab must have a direct child named "Label" with a Text component, or this
				// line throws.
				_t.transform.Find("Label").GetComponent<Text>().text = _list[i].TagName;
				m_TagToggles[i] = _t;
			}
		}


		/// <summary>
		/// ターゲットIDの一覧取得
		/// </summary>
		/// <returns></returns>
		public List<int> GetTargetID()
		{
			List<int> _ret = new List<int>();

			for(int i = 0; i < m_TargetToggles.Length; i++){
				if(m_TargetToggles[i].isOn){
					// A toggle's position becomes its ID: with the first and third toggles on, the
					// result is [1, 3].
					_ret.Add(i + 1);
				}
			}

			//全部選択
			if(_ret.Count == 0){
				// With three toggles and none on, the result is [1, 2, 3].
				for(int i = 0; i < m_TargetToggles.Length; i++){
					_ret.Add(i + 1);
				}
			}

			return _ret;
		}


		/// <summary>
		/// 指定日を取得
		/// </summary>
		/// <returns></returns>
		public List<int> GetDate()
		{
			// An empty result means the filter is unrestricted: with three toggles, [1, 2, 3] is
			// cleared to [], and none on also gives [].
			List<int> _ret = new List<int>();
			for(int i = 0; i < m_DateToggles.Length; i++){
				if(m_DateToggles[i].isOn){
					_ret.Add(i + 1);
				}
			}

			//全部選択時は0
			if(_ret.Count == m_DateToggles.Length){
				_ret.Clear();
			}

			return _ret;
		}


		/// <summary>
		/// 難易度指定を取得
		/// </summary>
		/// <returns></returns>
		public List<int> GetDifficulty()
		{
			List<int> _ret = new List<int>();
			for(int i = 0; i < m_DifficultyToggles.Length; i++){
				if(m_DifficultyToggles[i].isOn){
					_ret.Add(i + 1);
				}
			}

			//全部選択時は0
			if(_ret.Count == m_DifficultyToggles.Length){
				_ret.Clear();
			}

			return _ret;
		}


		/// <summary>
		/// タグ指定を取得
		/// </summary>
		/// <returns></returns>
		public List<int> GetTag()
		{
			List<int> _ret = new List<int>();
			for(int i = 0; i < m_TagToggles.Length; i++){
				if(m_TagToggles[i].isOn){
					// The toggle index is mapped back to a tag ID, which relies on the same order
					// that GetCategoryTagList gave in Start.
					_ret.Add(CategoryTagManager.GetCategoryTagID(i));
				}
			}

			//全部選択時は0
			if(_ret.Count == m_TagToggles.Length){
				_ret.Clear();
			}

			return _ret;
		}


		/// <summary>
		/// クリア率指定を取得
		/// </summary>
		/// <returns></returns>
		public List<int> GetClearRate()
		{
			List<int> _ret = new List<int>();
			for(int i = 0; i < m_ClearRateToggles.Length; i++){
				if(m_ClearRateToggles[i].isOn){
					_ret.Add(i + 1);
				}
			}

			//全部選択時は0
			if(_ret.Count == m_ClearRateToggles.Length){
				_ret.Clear();
			}

			return _ret;
		}


		/// <summary>
		/// 一覧のセットフィルター
		/// </summary>
		public void SetFilterList()
		{
			// Target IDs from GetTargetID are not part of this call.
			RankingFilterManager.SetFilterList(GetDate(), GetDifficulty(), GetTag(), GetClearRate());
		}
	}
}
