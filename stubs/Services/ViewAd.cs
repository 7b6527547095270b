// Stand-in for the LANVIVIA ad SDK's banner view jp.co.lanvivia.ad.ViewAd (a native view over the game). It keeps what
// the game sets: visibility, scale, size and position in screen pixels (origin at the top left, as the native view's
// frame), alignment to the screen's edges with margins. Nothing is drawn.
using UnityEngine;

namespace jp.co.lanvivia.ad
{
	public class ViewAd : AdBase
	{
		public enum VerticalAlign
		{
			Top,
			Bottom,
		}

		public enum HorizontalAlign
		{
			Left,
			Center,
			Right,
		}

		public bool IsVisible { get; private set; }

		private Vector2 m_Size = Vector2.zero;
		private Vector2 m_Position = Vector2.zero;
		private Vector2 m_Scale = Vector2.one;
		private float m_MarginTop, m_MarginLeft, m_MarginBottom, m_MarginRight;
		private bool m_IsAligned = false;
		private VerticalAlign m_VerticalAlign;
		private HorizontalAlign m_HorizontalAlign;

		/// <summary>
		/// 大きさ(ピクセル、拡大前)
		/// </summary>
		public Vector2 Size
		{
			get { return m_Size; }
			set { m_Size = value; Layout(); }
		}

		/// <summary>
		/// 左上の位置(ピクセル)。設定すると寄せはやめる
		/// </summary>
		public Vector2 Position
		{
			get { return m_Position; }
			set { m_Position = value; m_IsAligned = false; }
		}

		public void Show()
		{
			IsVisible = true;
		}

		public void Hide()
		{
			IsVisible = false;
		}

		public void SetVisibility( bool _isVisible )
		{
			IsVisible = _isVisible;
		}

		public void SetScale( Vector2 _scale )
		{
			m_Scale = _scale;
			Layout();
		}

		public Vector2 GetScale()
		{
			return m_Scale;
		}

		public void SetMargins( float _top, float _left, float _bottom, float _right )
		{
			m_MarginTop = _top;
			m_MarginLeft = _left;
			m_MarginBottom = _bottom;
			m_MarginRight = _right;
			Layout();
		}

		public void SetAlign( VerticalAlign _vertical, HorizontalAlign _horizontal )
		{
			m_IsAligned = true;
			m_VerticalAlign = _vertical;
			m_HorizontalAlign = _horizontal;
			Layout();
		}

		// 寄せと余白から位置を決める
		private void Layout()
		{
			if( !m_IsAligned )
			{
				return;
			}
			float _width = m_Size.x * m_Scale.x;
			float _height = m_Size.y * m_Scale.y;
			switch( m_HorizontalAlign )
			{
			case HorizontalAlign.Left:		m_Position.x = m_MarginLeft;								break;
			case HorizontalAlign.Right:		m_Position.x = Screen.width - m_MarginRight - _width;		break;
			default:						m_Position.x = ( Screen.width - _width ) / 2f;				break;
			}
			m_Position.y = m_VerticalAlign == VerticalAlign.Top ? m_MarginTop : Screen.height - m_MarginBottom - _height;
		}
	}
}
