/*
 * Calls GameClear when every TARGET-tagged ball reports isLannding and the right wall has been
 * touched. setClearFlag records the touch and tints the right wall. Update tints the bottom wall
 * once all balls have landed. ResetQuestion whitens both walls and clears the touch flag, then
 * runs Question161's reset, which locks still balls.
 */
using UnityEngine;

/// <summary>
/// Question170
/// 
/// [遊び方]
/// 片方の壁が右にあるフィールドで二つのボールの片方を右側の壁にふれさせてその時点でボール二つが着地したらクリアの問題
/// </summary>
public class Question170 : Question161
{

    private const string COLLISION = "Question170_Collision";

    private bool m_IsTouchRight;

    private Question170_Collision[] m_Balls;

    private SpriteRenderer m_WallSprite;
    private SpriteRenderer m_WallBottomSprite;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        GameObject[] targets = GameObject.FindGameObjectsWithTag(TARGET);
        m_Balls = new Question170_Collision[targets.Length];

        for (int i = 0, len = targets.Length; i < len; i++) {
            m_Balls[i] = targets[i].GetComponent<Question170_Collision>();
        }

        GameObject wallR = GameObject.FindGameObjectWithTag("field_right");
        m_WallSprite = wallR.GetComponent<SpriteRenderer>();

        GameObject wallBot = GameObject.FindGameObjectWithTag("field_bottom");
        m_WallBottomSprite = wallBot.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    protected override void Update()
    {
        base.Update();

        int _count = 0;
        for (int i = 0; i < m_Balls.Length; i++) {
            if (m_Balls[i].isLannding) {
                _count ++;
            }
        }

        // With no TARGET balls, 0 equals 0 and this condition holds at once. The touch and the
        // landing can happen in either order; the question clears on any frame where both hold.
        if (_count == m_Balls.Length) {
            // Checking for white makes the tint happen once per reset, because ResetQuestion sets
            // the color back to white. Color.Equals compares the components exactly.
            if (m_WallBottomSprite.color.Equals(Color.white)) {
                m_WallBottomSprite.color = m_Color;
            }

            if (m_IsTouchRight) {
                GameClear();
            }
        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        m_IsTouchRight = false;
        m_WallSprite.color = Color.white;
        m_WallBottomSprite.color = Color.white;

        base.ResetQuestion();
    }

    public void setClearFlag()
    {
        m_IsTouchRight = true;
        m_WallSprite.color = m_Color;
    }
}
