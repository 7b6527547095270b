/*
 * Hides or shows an object by switching its colliders and sprite renderers together, and makes its
 * rigidbodies kinematic while hidden so physics no longer moves them.
 */
using UnityEngine;

/// <summary>
/// 自転車（チャリ）。消したり出したりする。
/// </summary>
public class ChariObject : MonoBehaviour {

	/// <summary>
	/// 見た目と当たり判定の表示を切り替える（非表示中は動かない）
	/// </summary>
	public void SetVisibility(bool pFlag){
		Collider2D[] _cols = ExtendUtil.GetComponentList<Collider2D> (gameObject);
		SpriteRenderer[] _sps = ExtendUtil.GetComponentList<SpriteRenderer> (gameObject);
		Rigidbody2D[] _rigs = ExtendUtil.GetComponentList<Rigidbody2D> (gameObject);

		foreach (Collider2D _col in _cols) {
			_col.enabled = pFlag;
		}
		foreach (SpriteRenderer _sp in _sps) {
			_sp.enabled = pFlag;
		}
		foreach (Rigidbody2D _rig in _rigs) {
			_rig.isKinematic = !pFlag;
		}
	}
}
