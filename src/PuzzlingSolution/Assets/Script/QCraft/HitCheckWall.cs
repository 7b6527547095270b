/*
 * Passes goal contacts on to GoalManager. In range mode only trigger enter and exit are reported,
 * otherwise only collision enter and exit, so one contact is never counted through both paths. The
 * touching collider's own GameObject is passed, and GoalManager climbs from it to the target.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// ゴール(壁・クリアエリア)への接触を GoalManager に知らせる
	/// </summary>
	public class HitCheckWall : MonoBehaviour
	{
		/// <summary>
		/// true: エリアの中に入ったものを数える(トリガー) / false: 壁に触れたものを数える(衝突)
		/// </summary>
		[SerializeField]
		private bool m_IsClearInRange = false;

		/// <summary>
		/// 判定方法を選ぶ
		/// </summary>
		public void SelectClearInRange( bool _isInRange )
		{
			// GoalManager.ParseFromJSON sets this to false on wall goals.
			m_IsClearInRange = _isInRange;
		}

		void OnTriggerEnter2D( Collider2D _coll )
		{
			if( m_IsClearInRange )
			{
				GoalManager.AddHit( _coll.gameObject );
			}
		}

		void OnTriggerExit2D( Collider2D _coll )
		{
			if( m_IsClearInRange )
			{
				GoalManager.RemoveHit( _coll.gameObject );
			}
		}

		void OnCollisionEnter2D( Collision2D _coll )
		{
			if( ! m_IsClearInRange )
			{
				GoalManager.AddHit( _coll.collider.gameObject );
			}
		}

		void OnCollisionExit2D( Collision2D _coll )
		{
			if( ! m_IsClearInRange )
			{
				GoalManager.RemoveHit( _coll.collider.gameObject );
			}
		}
	}
}
