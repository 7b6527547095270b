/*
 * Trigger zone that, on every physics step an object stays inside, sets that object's
 * GravityScript to this zone's gravity vector. If the collider's parent has a Rigidbody2D but no
 * GravityScript yet, the script is added to that parent first.
 */
using UnityEngine;
//************************************************************************************************
//重力場のコントロールクラスです
//************************************************************************************************
public class GravityFieldScript : MonoBehaviour {
	public Vector2 m_Gravity;//重力加速度
	//************************************************************************************************
	//初期化処理
	//************************************************************************************************
	void Start () {
	}
	//************************************************************************************************
	//範囲内の物体に対する処理
	//************************************************************************************************
	void OnTriggerStay2D(Collider2D _collider) {
		GravityScript gravity = _collider.GetComponentInParent<GravityScript>();
		//物理演算対象に重力スクリプトアタッチされていない場合は、動的にスクリプトを追加
		if (gravity == null) {
			// The script is added to the parent, so colliders without a parent, or whose parent
			// has no Rigidbody2D, are ignored.
			if (_collider.transform.parent == null) {
				return;
			}
			if (_collider.transform.parent.gameObject.GetComponent<Rigidbody2D>() == null) {
				return;
			}
			gravity = _collider.transform.parent.gameObject.AddComponent<GravityScript>();
		}
		//変更を行う
		if (gravity.Gravity != m_Gravity) {
			gravity.Gravity = m_Gravity;
		}
	}
}
