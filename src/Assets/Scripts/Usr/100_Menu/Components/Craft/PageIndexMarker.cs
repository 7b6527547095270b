/*
 * Shows one marker per page in a row and highlights the current one, through static methods on the
 * instance registered in Awake. Init creates all markers, SetPagePoint tells each marker the
 * current index, and AddPagePoint appends one and re-spaces the row; all do nothing before Awake.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// ページインデックスマーカー
	/// </summary>
	public class PageIndexMarker : MonoBehaviour
	{
		static private PageIndexMarker m_Instance = null;

	    /// <summary> マーカーのリスト </summary>
	    private List<PagePoint> m_MarkerList = new List<PagePoint>();

		void Awake()
		{
			m_Instance = this;
		}

	    /// <summary>
	    /// 初期化（ページ数とページインデックステキストから）
	    /// </summary>
	    /// <param name="_pageNum">ページ数</param>
	    public static void Init(int _pageNum, MenuPageMylist _pageSelect)
	    {
	        if (m_Instance == null) {
				return;
			}

	        // Spacing is 30 for more than 5 pages, otherwise 50.
	        float intervalValue = _pageNum > 5 ? 30.0f : 50.0f;

	        // ページ数
	        for (int i = 0; i < _pageNum; ++i) {
	            GameObject newMaker = Instantiate(Resources.Load("Prefab/01_Menu/Craft/IndexMarker")) as GameObject;
	            newMaker.name = "Page" + i;
	            var cmPagePoint = newMaker.GetComponent<PagePoint>();
	            // Offsets centre the row on zero: 5 pages at spacing 50 give 100, 50, 0, -50,
	            // -100.
	            cmPagePoint.Init(m_Instance.GetComponent<RectTransform>(), i, (_pageNum - 1) * (intervalValue / 2) - i * intervalValue, _pageSelect);
	            cmPagePoint.ChangeColor(0);
	            m_Instance.m_MarkerList.Add(cmPagePoint);
	        }
	    }

		/// <summary>
		/// Sets the page point.
		/// </summary>
		/// <param name="_index">Index.</param>
		public static void SetPagePoint(int _index)
		{
			if (m_Instance == null) {
				return;
			}
			if (m_Instance.m_MarkerList == null) {
				return;
			}
			// Out-of-range indices are ignored, leaving the highlight unchanged.
			if (_index < 0) {
				return;
			}
			if (_index >= m_Instance.m_MarkerList.Count) {
				return;
			}
			for (int i = 0; i < m_Instance.m_MarkerList.Count; ++i) {
				m_Instance.m_MarkerList[i].ChangeColor(_index);
	        }
	    }

		/// <summary>
		/// Adds the page point.
		/// </summary>
		/// <param name="_pageSelect">P page select.</param>
		public static void AddPagePoint(MenuPageMylist _pageSelect)
		{
			if (m_Instance == null) {
				return;
			}
			GameObject newMaker = Instantiate(Resources.Load("Prefab/01_Menu/Craft/IndexMarker")) as GameObject;
			int index = m_Instance.m_MarkerList.Count;
			newMaker.name = "Page" + index;
			var cmPagePoint = newMaker.GetComponent<PagePoint>();
			cmPagePoint.Init(m_Instance.GetComponent<RectTransform>(), index, 0.0f, _pageSelect);
			m_Instance.m_MarkerList.Add(cmPagePoint);

			// Recomputes spacing with the new count: 6 markers switch to 30, giving offsets 75
			// down to -75.
			float intervalValue = m_Instance.m_MarkerList.Count > 5 ? 30.0f : 50.0f;
			for (int i = 0; i < m_Instance.m_MarkerList.Count; ++i) {
				m_Instance.m_MarkerList[i].SetPosition((m_Instance.m_MarkerList.Count - 1) * (intervalValue / 2) - i * intervalValue);
			}

			// Highlights the marker before the new one, which was last until this call.
			SetPagePoint(m_Instance.m_MarkerList.Count - 2);
		}

	}
}
