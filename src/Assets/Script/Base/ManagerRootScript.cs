/*
 * Creates the sound manager on Awake by loading a prefab from Resources and instantiating it.
 */
using UnityEngine;

/** 管理系スクリプトの実体を生成するためのスクリプト */
public class ManagerRootScript : MonoBehaviour {
	//--------------------
	// メンバ変数
	//--------------------
	private Transform m_SelfTrans;

	//--------------------
	// 基本関数
	//--------------------
	/** 初期化処理 */
	void Awake() {
		m_SelfTrans = transform;

		{
			string _path = "UI/ui_000037_SoundManager_server";
			GameObject _prefab = Resources.Load<GameObject>(_path);
			GameObject _object = (GameObject)Instantiate (_prefab);
			// Parented under this object, so it sits in this object's hierarchy.
			_object.transform.parent = m_SelfTrans;
		}


	}
	void Start() {}
}
