using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// ページインデックスマーカーの点(押すとそのページへ移動する)
	/// </summary>
	public class PagePoint : MonoBehaviour
	{
		[SerializeField]
		private Image m_Image;								/// <summary> 点の画像                   </summary>
		[SerializeField]
		private Color m_SelectColor = Color.white;			/// <summary> 表示中のページの色         </summary>
		[SerializeField]
		private Color m_NormalColor = Color.gray;			/// <summary> それ以外の色               </summary>

		private int m_Index;								/// <summary> ページインデックス         </summary>
		private MenuPageMylist m_PageSelect;				/// <summary> ページ移動先               </summary>

		/// <summary>
		/// 初期化
		/// </summary>
		/// <param name="_parent">親</param>
		/// <param name="_index">ページインデックス</param>
		/// <param name="_position">位置</param>
		/// <param name="_pageSelect">ページ移動先</param>
		public void Init(RectTransform _parent, int _index, float _position, MenuPageMylist _pageSelect)
		{
			transform.SetParent(_parent, false);
			m_Index = _index;
			m_PageSelect = _pageSelect;
			SetPosition(_position);

			var button = GetComponent<Button>();
			if (button != null) {
				button.onClick.AddListener(OnPress);
			}
		}

		/// <summary>
		/// 位置を設定(縦に並ぶ)
		/// </summary>
		public void SetPosition(float _position)
		{
			var rect = GetComponent<RectTransform>();
			rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, _position);
		}

		/// <summary>
		/// 表示中のページなら色を変える
		/// </summary>
		/// <param name="_currentIndex">表示中のページインデックス</param>
		public void ChangeColor(int _currentIndex)
		{
			m_Image.color = (_currentIndex == m_Index) ? m_SelectColor : m_NormalColor;
		}

		/// <summary>
		/// 押されたらそのページへ
		/// </summary>
		public void OnPress()
		{
			m_PageSelect.GotoPage(m_Index);
		}
	}
}
