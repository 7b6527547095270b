/*
 * Shows or hides a clear banner through the Animator bool "isVIew". The instance that woke most
 * recently is kept in a static field, so the static calls need no reference. Before showing the
 * banner, it picks the first sprite when PhysicsDrawManager.DrawCount is at most 1 and otherwise
 * the second.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	public class ClearImage : MonoBehaviour
	{
		private static ClearImage			m_Instance;
		
		[SerializeField]
		private Image						m_Image;
		
		[SerializeField]
		private Sprite[]					m_SpriteList;
		
		private Animator					m_Animator;
		
		private void Awake()
		{
			m_Instance  = this;
			m_Animator = GetComponent<Animator>();
		}
		
		public static void SetActive(bool _flag)
		{
			if (m_Instance == null)
			{
				return;
			}
			
			if(_flag)
			{
				if (PhysicsDrawManager.DrawCount <= 1)
				{
					m_Instance.m_Image.sprite = m_Instance.m_SpriteList[0];
				}
				else
				{
					m_Instance.m_Image.sprite = m_Instance.m_SpriteList[1];
				}
			}
			
			m_Instance.m_Animator.SetBool("isVIew", _flag);
		}
		
		public void ClearedProcess()
		{
			EventSystemMonitor.SetActive(true);
			GoalManager.ClearedProcess();
		}
		
		public static bool IsActive()
		{
			if (m_Instance == null)
			{
				return false;
			}
			
			return m_Instance.m_Animator.GetBool("isVIew");
		}
	}
}
