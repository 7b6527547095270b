/*
 * Lays out a nine-part window frame in Awake. Corners are placed, edges are stretched along one
 * axis and the centre is stretched both ways, all sized from the screen or from the inspector
 * width and height.
 */
using UnityEngine;

public class PopupWindow : MonoBehaviour 
{
	private const float PART_UNIT = 0.5f;

	public Transform[] m_Parts;
	public bool m_FullWindow;
	public float m_WindowWidth;
	public float m_WindowHeight;

	void Awake () 
	{
		float halfWidth;
		float halfHeight;

		if (m_FullWindow)
		{
            Debug.Log("*** Full");

            // Half-extent in 64-pixel units minus a 64-pixel border, so a 640-wide screen gives
            // (320 - 64) / 64 = 4.
            halfWidth = ((Screen.width / 2.0f) - 64.0f) / 64.0f;
            halfHeight = ((Screen.height / 2.0f) - 64.0f) / 64.0f;

        }
		else
		{
			halfWidth = ((m_WindowWidth / 2) - 64.0f) / 64.0f;
			halfHeight = ((m_WindowHeight / 2) - 64.0f) / 64.0f;
		}

		// m_Parts needs nine transforms, row by row from top-left; centre part 4 keeps its
		// position.
		m_Parts[0].localPosition = new Vector3 (-halfWidth - PART_UNIT, halfHeight + PART_UNIT, 0.0f);
		m_Parts[1].localPosition = new Vector3 (0.0f, halfHeight + PART_UNIT, 0.0f);
		m_Parts[1].localScale = new Vector3 (halfWidth * 2, 1.0f, 1.0f);
		m_Parts[2].localPosition = new Vector3 (halfWidth + PART_UNIT, halfHeight + PART_UNIT, 0.0f);

		m_Parts[3].localPosition = new Vector3 (-halfWidth - PART_UNIT, 0.0f, 0.0f);
		m_Parts[3].localScale = new Vector3 (1.0f, halfHeight * 2, 1.0f);
		m_Parts[4].localScale = new Vector3 (halfWidth * 2, halfHeight * 2, 1.0f);
		m_Parts[5].localPosition = new Vector3 (halfWidth + PART_UNIT, 0.0f, 0.0f);
		m_Parts[5].localScale = new Vector3 (1.0f, halfHeight * 2, 1.0f);

		m_Parts[6].localPosition = new Vector3 (-halfWidth - PART_UNIT, -(halfHeight + PART_UNIT), 0.0f);
		m_Parts[7].localPosition = new Vector3 (0.0f, -(halfHeight + PART_UNIT), 0.0f);
		m_Parts[7].localScale = new Vector3 (halfWidth * 2, 1.0f, 1.0f);
		m_Parts[8].localPosition = new Vector3 (halfWidth + PART_UNIT, -(halfHeight + PART_UNIT), 0.0f);
	}
}
