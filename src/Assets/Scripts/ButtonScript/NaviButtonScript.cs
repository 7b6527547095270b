/*
 * Shrinks the object to 90% of its Awake scale while pressed. On release it restores the scale and
 * always sends ButtonFunction with m_ButtonLabel up the parent chain.
 */
using UnityEngine;

/// <summary>
/// 画面移動(ナビゲート)用のボタン。押している間は少し縮み、離すと親のButtonFunctionを呼ぶ
/// </summary>
public class NaviButtonScript : MonoBehaviour
{
	private const float DOWN_SCALE = 0.9f;

	public ButtonScript.ButtonLabel m_ButtonLabel;

	private Vector3 m_DefaultScale;

	void Awake()
	{
		m_DefaultScale = transform.localScale;
	}

	public void ButtonDown()
	{
		transform.localScale = m_DefaultScale * DOWN_SCALE;
	}

	public void ButtonUp()
	{
		transform.localScale = m_DefaultScale;
		SendMessageUpwards("ButtonFunction", m_ButtonLabel, SendMessageOptions.DontRequireReceiver);
	}
}
