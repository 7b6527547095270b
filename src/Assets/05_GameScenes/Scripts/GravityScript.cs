/*
 * Applies a custom gravity vector to a Rigidbody2D on this object or its parent by adding a force
 * each physics step. The vector is set from outside through Gravity, for example by
 * GravityFieldScript.
 */
using UnityEngine;
//************************************************************************************************
//重力操作クラスです
//************************************************************************************************
public class GravityScript : MonoBehaviour {
	private Vector2 m_Gravity;//重力
	private Rigidbody2D m_Rigid;
	//************************************************************************************************
	//重力プロパティ
	//************************************************************************************************
	public Vector2 Gravity {
		get { return m_Gravity; }
		set {
			// Without a QuestionManagerScript instance, the new value is discarded and the
			// previous gravity stays in effect.
			if (SingletonScript<QuestionManagerScript>.Instance == null) {
				return;
			}
			m_Gravity = value;
			// Right after AddComponent, Start has not run yet, so m_Rigid is still null and that
			// first assignment never resets velocity.
			if (m_Rigid != null) {
				if (SingletonScript<QuestionManagerScript>.Instance.QuestionReset) {
					m_Rigid.velocity = new Vector2(0, 0);
				}
			}
		}
	}
	//************************************************************************************************
	//初期化処理
	//************************************************************************************************
	void Start () {
		m_Rigid = this.gameObject.GetComponent<Rigidbody2D>();
		if (m_Rigid == null) {
			m_Rigid = this.gameObject.transform.parent.gameObject.GetComponent<Rigidbody2D>();
		}
	}
	//************************************************************************************************
	//物理演算対象に重力を掛ける
	//************************************************************************************************
	void FixedUpdate() {
		if (this.m_Rigid != null) {
			// Multiplying by mass makes the acceleration equal gravity * gravityScale whatever the
			// mass. For example, (0, -9.8) with scale 1 and mass 2 gives a force of (0, -19.6),
			// which is an acceleration of -9.8.
			this.m_Rigid.AddForce(this.m_Gravity * this.m_Rigid.gravityScale * this.m_Rigid.mass);
		}
	}
}
