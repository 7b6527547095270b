/*
 * On Start, enables the layer manager singleton if it reports itself inactive.
 */
using UnityEngine;

using jp.co.lanvivia.physics.manager;

public class SceneLoadCheckerScript : MonoBehaviour
{
	//　ロードされてから１度だけ実行
	void Start()
	{
		//レイヤーマネージャが起動していないなら起動
		if (!SingletonScript<LayerManagerScript>.Instance.IsActive)
		{
			SingletonScript<LayerManagerScript>.Instance.EnableLayerManager ();
		}
	}
}
