/*
 * Shows or hides four boundary blocks, top, bottom, left and right, found as named children, and
 * can switch their colliders on or off. The first instance to wake is stored statically, and the
 * static members act on it. When no instance exists, they do nothing, return null or report true.
 * The flags come from the inspector, SetFlag or ParseFromJSON, and each of these then refreshes
 * visibility through SetViewFloor. ToJSON writes the same four keys that ParseFromJSON reads.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	public class FloorManager : MonoBehaviour
	{
		private static FloorManager	m_Instance;
		
		private GameObject 			m_Top;
		private BoxCollider2D		m_TopCollider;

		private GameObject 			m_Bottom;
		private BoxCollider2D		m_BottomCollider;

		private GameObject 			m_Left;
		private BoxCollider2D		m_LeftCollider;
		
		private GameObject 			m_Right;
		private BoxCollider2D		m_RightCollider;

		[SerializeField]
		private bool				m_IsUseTop	 	= false;
		
		[SerializeField]
		private bool				m_IsUseBottom  	= true;
		
		[SerializeField]
		private bool				m_IsUseLeft  	= true;
		
		[SerializeField]
		private bool				m_IsUseRight  	= true;
		
		public static bool IsUseTop
		{
			// With no instance, all four report true, even though the inspector default for top is
			// false.
			get { return (m_Instance != null)?(m_Instance.m_IsUseTop):true; }
		}
		
		public static bool IsUseBottom
		{
			get { return (m_Instance != null)?(m_Instance.m_IsUseBottom):true; }
		}

		public static bool IsUseLeft
		{
			get { return (m_Instance != null)?(m_Instance.m_IsUseLeft):true; }
		}
		
		public static bool IsUseRight
		{
			get { return (m_Instance != null)?(m_Instance.m_IsUseRight):true; }
		}

		private void Awake()
		{
			// Only the first instance is registered. Later ones still find their blocks and apply
			// their own flags in Start, but static calls never reach them.
			if (m_Instance == null)
			{
				m_Instance  = this;
			}

			// The four children must sit directly under this transform with these exact names, or
			// Awake throws.
			m_Top = this.transform.FindChild ("BlockTop").gameObject;
			m_Bottom = this.transform.FindChild ("BlockBottom").gameObject;
			m_Left = this.transform.FindChild ("BlockLeft").gameObject;
			m_Right = this.transform.FindChild ("BlockRight").gameObject;

			m_TopCollider = m_Top.GetComponent<BoxCollider2D>();
			m_BottomCollider = m_Bottom.GetComponent<BoxCollider2D>();
			m_LeftCollider = m_Left.GetComponent<BoxCollider2D>();
			m_RightCollider = m_Right.GetComponent<BoxCollider2D>();
		}

		private void Start()
		{
			// The inspector flags are applied here, after Awake has found the blocks.
			SetViewFloor();
		}
		
		private void Update()
		{
			
		}

		public static void SetFlag( bool _top, bool _bottom, bool _left, bool _right )
		{
			if (m_Instance == null)
			{
				return;
			}

			m_Instance.m_IsUseTop		= _top;
			m_Instance.m_IsUseBottom	= _bottom;
			m_Instance.m_IsUseLeft		= _left;
			m_Instance.m_IsUseRight		= _right;

			m_Instance.SetViewFloor();
		}

		public void SetViewFloor()
		{
			m_Top.SetActive(m_IsUseTop);
			m_Bottom.SetActive(m_IsUseBottom);
			m_Left.SetActive(m_IsUseLeft);
			m_Right.SetActive(m_IsUseRight);
		}

		#region JSON

		public static Dictionary<string, object> ToJSON()
		{
			if (m_Instance == null)
			{
				return null;
			}

			var _dd = new Dictionary<string, object>();
			_dd.Add("is_floor_top",	 m_Instance.m_IsUseTop);
			_dd.Add("is_floor_bottom",	m_Instance.m_IsUseBottom);
			_dd.Add("is_floor_left",	m_Instance.m_IsUseLeft);
			_dd.Add("is_floor_right",	m_Instance.m_IsUseRight);

			return _dd;
		}

		public static void ParseFromJSON( Dictionary<string, object> _data )
		{
			if (m_Instance == null)
			{
				return;
			}

			if(_data == null){ return; }
			// A missing key keeps the current flag, and a value that is not a boxed bool makes the
			// cast throw.
			if (_data.ContainsKey("is_floor_top")) { m_Instance.m_IsUseTop = (bool)_data["is_floor_top"];  }
			if (_data.ContainsKey("is_floor_bottom")) { m_Instance.m_IsUseBottom = (bool)_data["is_floor_bottom"];  }
			if (_data.ContainsKey("is_floor_left")) { m_Instance.m_IsUseLeft = (bool)_data["is_floor_left"];  }
			if (_data.ContainsKey("is_floor_right")) { m_Instance.m_IsUseRight = (bool)_data["is_floor_right"];  }
			m_Instance.SetViewFloor();
		}

		public static void SetEnableFloor( bool _flag) 
		{
			if (m_Instance == null)
			{
				return;
			}

			// Only collisions change here, while the blocks stay shown. The flags are untouched,
			// so ToJSON does not record this state.
			m_Instance.m_TopCollider.enabled = _flag;
			m_Instance.m_BottomCollider.enabled = _flag;
			m_Instance.m_LeftCollider.enabled = _flag;
			m_Instance.m_RightCollider.enabled = _flag;
		}
		#endregion
	}
}
