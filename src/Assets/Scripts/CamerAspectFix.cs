/*
 * Letterboxes or pillarboxes the attached camera once, at Start, so the 960x640 reference aspect
 * fits centred inside the screen; later resolution changes are not picked up.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
/// <summary>
/// 各プラットフォームのiPhone4を基準にカメラを初期化
/// </summary>
public class CamerAspectFix : MonoBehaviour
{
	// 横幅をカメラサイズに合わせるか
	public bool m_IsWidthChange = true;
	// 高さをカメラサイズに合わせるか
	public bool m_IsHeightChange = true;
	
	/// <summary>
	/// 基準画像幅
	/// </summary>
	public float m_TargetWidth = 960;
	/// <summary>
	/// 基準画像高さ
	/// </summary>
	public float m_TargetHeight = 640;
		
	void Start ()
	{
		Camera camera = gameObject.GetComponent<Camera>();
		
		float targetAspect = this.m_TargetHeight/this.m_TargetWidth;
		float nowAspect = (float)Screen.height / (float)Screen.width;
		
		// The screen is wider than the reference, so the viewport is narrowed: 1136x640 gives
		// 0.563 against 0.667, ratio 0.845, x 0.077 and width 0.845.
		if(targetAspect > nowAspect)
		{
			if(!this.m_IsWidthChange) return;
			float ratio = (float)nowAspect / (float)targetAspect;
			camera.rect = new Rect((1-ratio)*0.5f, 0, ratio, 1);
		}
		else
		{
			// The screen is taller than or equal to the reference, so the viewport height shrinks
			// instead, centred vertically.
			if(!this.m_IsHeightChange) return;
			float ratio = (float)targetAspect / (float)nowAspect;
			camera.rect = new Rect(0, (1-ratio)*0.5f, 1, ratio);
		}
    }
}
}
