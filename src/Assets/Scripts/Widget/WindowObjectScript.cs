using UnityEngine;

/// <summary>
/// 画像を表示するウィンドウのオブジェクト
/// </summary>
public class WindowObjectScript : MonoBehaviour
{
	/// <summary>
	/// 表示に使うスプライトレンダラ
	/// </summary>
	public SpriteRenderer SR
	{
		get;
		private set;
	}

	private void Awake()
	{
		SR = GetComponent<SpriteRenderer>();
	}
}
