/*
 * Draws a 2D anchored joint as a straight line between its two anchors and disables the joint once
 * they drift too far apart. Start builds a child LineRenderer and picks the joint. In game, Start
 * also registers Reset with the question, so a question reset reconnects the rope. Update redraws
 * every frame and calls Cut when the gap exceeds MaxDistance. Cut and Reset switch the joint and
 * the line together, and m_IsCutted records which state is current.
 */
using UnityEngine;

/// <summary>
/// ジョイントをロープとして描画する。
/// 両端がMaxDistanceより離れると切れる(ジョイント無効)。リセットで元に戻る
/// </summary>
public class AnchoredJointLineRenderer : MonoBehaviour
{
	public Color Color { get; set; } = Color.black;
	public float Width { get; set; } = 0.03f;
	public float MaxDistance { get; set; } = 3.9f;
	public int order { get; set; } = -2;

	private bool			m_IsCutted;
	public bool IsCutted { get { return m_IsCutted; } }

	private int				m_JointIndex;
	private AnchoredJoint2D	m_Joint;
	private LineRenderer	m_Line;

	void Start()
	{
		GameObject _lineObject = new GameObject("JointLine");
		_lineObject.transform.SetParent(transform, false);
		m_Line = _lineObject.AddComponent<LineRenderer>();
		m_Line.SetVertexCount(2);
		// The sorting order is read only here, so changing order after Start has no effect.
		m_Line.sortingOrder = order;
		// This uses index 0 unless RefleshJointIndex ran before Start.
		RefleshJointIndex(m_JointIndex);

		if( ExtendUtil.IsInGame() ){
			GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>().RegisterResetDelegate(Reset);
		}
	}

	void Update()
	{
		if( m_Joint == null || m_Line == null || m_IsCutted ){ return; }

		Vector3 _start = m_Joint.transform.TransformPoint(m_Joint.anchor);
		// With no connected body, the connected anchor is used as a world point.
		Vector3 _end = m_Joint.connectedBody != null
			? m_Joint.connectedBody.transform.TransformPoint(m_Joint.connectedAnchor)
			: (Vector3)m_Joint.connectedAnchor;

		// Width and colour are reapplied every frame, so changes to those properties show at once.
		m_Line.SetWidth(Width, Width);
		m_Line.SetColors(Color, Color);
		m_Line.SetPosition(0, _start);
		m_Line.SetPosition(1, _end);

		// The distance ignores z. The line is positioned before the cut, and Cut then hides it.
		if( Vector2.Distance(_start, _end) > MaxDistance ){
			Cut();
		}
	}

	/// <summary>
	/// 描画するジョイントを選び直す(同じオブジェクトの何番目のジョイントか)
	/// </summary>
	public void RefleshJointIndex( int _index )
	{
		m_JointIndex = _index;
		AnchoredJoint2D[] _joints = GetComponents<AnchoredJoint2D>();
		// An out-of-range index falls back to the first joint; for example, two joints and index 5
		// give joints[0]. With no joints the result is null, and Update then draws nothing.
		m_Joint = _joints.Length > _index ? _joints[_index] : (_joints.Length > 0 ? _joints[0] : null);
	}

	/// <summary>
	/// ロープを切る
	/// </summary>
	public void Cut()
	{
		m_IsCutted = true;
		if( m_Joint != null ){ m_Joint.enabled = false; }
		if( m_Line != null ){ m_Line.enabled = false; }
	}

	/// <summary>
	/// ロープを元に戻す
	/// </summary>
	public void Reset()
	{
		// The distance is not rechecked here; if the ends are still more than MaxDistance apart,
		// the next Update cuts the rope again.
		m_IsCutted = false;
		if( m_Joint != null ){ m_Joint.enabled = true; }
		if( m_Line != null ){ m_Line.enabled = true; }
	}
}
