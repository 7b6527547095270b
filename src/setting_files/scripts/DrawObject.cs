/*
 * Holds a drawn object's count and caps ObjectMass at 99. Every frame in physics mode, once the
 * object is outside a fixed box and none of its child sprites is visible to any camera, it
 * subtracts its count from PhysicsDrawManager and destroys itself.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	public class DrawObject : MonoBehaviour {
		
		private int m_DrawCount = 0;
		
		public int DrawCount
		{
			get { return m_DrawCount; }
			set { m_DrawCount = value; }
		}
		
		public int ObjectMass
		{
			get { return (m_DrawCount <= 99)?(m_DrawCount):99;}
		}
		
		private void Start () {
			
		}
		
		
		
		private void Update () {
			CheckFallLimit();
		}
		
		private void CheckFallLimit()
		{
			if (CraftStateManager.PlayMode != CraftStateManager.PLAY_MODE.PHYSICS) { return; }
			if (!IsFieldOut()) { return; }

			SpriteRenderer[] _rrs = this.GetComponentsInChildren<SpriteRenderer>();
			foreach (var r in _rrs) {
				if(r.isVisible) { return; }
			}

			PhysicsDrawManager.AddObjectCount(-m_DrawCount);
			Destroy(this.gameObject);

			return;
		}
		
		private bool IsFieldOut()
		{
			// The box is x from -25 to 25 and y from -50 to 50; the edges count as inside, so y =
			// 50 is not out.
			if (transform.position.y > 50f) { return true; }
			if (transform.position.y < -50f) { return true; }
			if (transform.position.x > 25f) { return true; }
			if (transform.position.x < -25f) { return true; }
			return false;
		}
		
	}
}
