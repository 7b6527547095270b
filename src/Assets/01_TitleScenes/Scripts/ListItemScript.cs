/*
 * Moves one list entry vertically at a speed that decays toward zero every frame. It exposes its
 * local height so the owning scroll list can test it against the list limits. ScrollListScript
 * starts motion through Move and cuts it off through Stop.
 */
using UnityEngine;
//************************************************************************************************
// リストのコントロールクラスです
//************************************************************************************************
public class ListItemScript : MonoBehaviour
{
    private const int MAX_STR_1BYTE = 19;
    private const int MAX_STR_2BYTE = 10;
    private const float DECELERATION = 0.01f;
    private const string DEFAULT_ICON = "fb_fb_icon.png";//デフォルトアイコン

	public TextMesh m_ClearCountText;
	public TextMesh m_FriendNameText;
	public SpriteRenderer m_FriendIcon;

    private Transform m_SelfTrans;
    private float m_Move;
    private bool m_MoveTop;

    /// <summary>
    /// Read from the Transform cached in Start, and polled by ScrollListScript each frame to decide
    /// whether scrolling is still allowed.
    /// </summary>
    public float PositionY
    {
        get
        {
            return m_SelfTrans.localPosition.y;
        }
    }
    //************************************************************************************************
    // 初期化処理
    //************************************************************************************************
    void Start()
    {
        m_SelfTrans = transform;
        m_Move = 0;
    }
    //************************************************************************************************
    // 更新処理
    //************************************************************************************************
    void Update()
    {
        // Each frame the item shifts by m_Move, then the speed shrinks by DECELERATION and is
        // clamped so it never crosses zero. For example, a speed of 0.3 loses 0.01 per frame and
        // stops after about 30 frames.
        if (m_Move != 0)
        {
            Vector3 pos = m_SelfTrans.position;
            pos.y += m_Move;
            m_SelfTrans.position = pos;

            if (m_MoveTop)
            {
                m_Move -= DECELERATION;
                if(m_Move < 0)
                {
                    m_Move = 0;
                }
            }
            else
            {
                m_Move += DECELERATION;
                if(m_Move > 0)
                {
                    m_Move = 0;
                }
            }
        }
    }

    /// <summary>
    /// The direction flag is fixed from the sign at call time. Zero counts as downward, but Update
    /// skips a zero speed, so nothing moves.
    /// </summary>
    public void Move(float _move)
    {
        m_Move = _move;

        if(m_Move > 0)
        {
            m_MoveTop = true;
        }
        else
        {
            m_MoveTop = false;
        }
    }

    public void Stop()
    {
        m_Move = 0;
    }

}
