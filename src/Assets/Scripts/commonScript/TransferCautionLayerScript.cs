using UnityEngine;
using jp.co.zenvelia.resman.res;

/// <summary>
/// 仕様変更ランチャー移行通知レイヤー
/// </summary>
public class TransferCautionLayerScript : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
