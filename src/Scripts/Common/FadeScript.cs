/*
 * Shows a tinted sprite as a half-height band at the top or bottom, or as a full-screen cover,
 * either at once or by fading its alpha. The public request methods place and size the object,
 * activate it and set a state. Update then steps the alpha each frame until the fade ends. Fade
 * requests are ignored unless the object is idle. The instant View methods skip that check.
 */
using UnityEngine;

public class FadeScript : MonoBehaviour
{  
    private const float HALF_SIZE_HEIGHT = 100.0f;
    private const float FULL_SIZE_HEIGHT = 200.0f;

    private const int HALF_SORT_ORDER = 59;
    private const int FULL_SORT_ORDER = 61;

    private Vector3 TOP_POS = new Vector3(0.0f, 1.6f, 0.0f);
    private Vector3 BOT_POS = new Vector3(0.0f, -1.6f, 0.0f);
    private Vector3 FULL_POS = Vector3.zero;

    public SpriteRenderer m_Sprite;
    private Transform m_SelfTrans;

    /// <summary>
    /// Update reads this to choose its branch; only IDLE lets a new fade request through.
    /// </summary>
    private State m_FadeState;
    public State FadeState { get { return m_FadeState; } }


    /// <summary>
    /// Current opacity, written into the sprite's white tint on each fade step.
    /// </summary>
    private float m_Alpha;
    private float m_FadeSpeed;

    public enum State
    {
        IDLE = 0,
        FADE_IN,
        FADE_OUT,
        UNKNOWN
    };

    /// <summary>
    /// Starts hidden and idle; while inactive Unity does not call Update, so nothing runs until a
    /// request activates the object.
    /// </summary>
    void Awake()
    {
        m_FadeSpeed = 1.5f;
        m_FadeState = State.IDLE;
        m_SelfTrans = transform;
        gameObject.SetActive(false);
    }

    void Update()
    {
        switch (m_FadeState)
        {
            case State.IDLE:
                break;

            case State.FADE_IN:
                // The step is scaled by frame time; at 60 fps, 0.0167 × 1.5 ≈ 0.025 per frame, so
                // a full fade takes about 0.67 s. Clamp01 caps a single step at 1.
                float value = Mathf.Clamp01(Time.deltaTime * m_FadeSpeed);
                m_Alpha += value;
                m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, m_Alpha);

                // Alpha can overshoot past 1, so it is snapped to exactly opaque; the object stays
                // active and visible after fading in.
                if (m_Alpha >= 1.0f)
                {
                    m_FadeState = State.IDLE;
                    m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }

                break;

            case State.FADE_OUT:
                float value2 = Mathf.Clamp01(Time.deltaTime * m_FadeSpeed);
                m_Alpha -= value2;
                m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, m_Alpha);

                // Only a finished fade-out hides the object again.
                if (m_Alpha <= 0.0f)
                {
                    gameObject.SetActive(false);
                    m_FadeState = State.IDLE;
                }

                break;
        }

    }

    public void FadeInRequest(bool _isTop)
    {
        if (m_FadeState != State.IDLE)
        {
            return;
        }

        // A half band is placed above or below the centre and given the half height before it
        // appears transparent.
        m_SelfTrans.position = _isTop ? TOP_POS : BOT_POS;
        Vector3 vec = m_SelfTrans.localScale;
        vec.y = HALF_SIZE_HEIGHT;
        m_SelfTrans.localScale = vec;

        gameObject.SetActive(true);
        m_Alpha = 0.0f;
        m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, m_Alpha);
        m_Sprite.sortingOrder = HALF_SORT_ORDER;

        m_FadeState = State.FADE_IN;
    }

    public void FadeOutRequest(bool _isTop)
    {
        if (m_FadeState != State.IDLE)
        {
            return;
        }

        // Unlike fade-in, the scale is not touched, so the band keeps whatever height it had last.
        m_SelfTrans.position = _isTop ? TOP_POS : BOT_POS;

        gameObject.SetActive(true);
        m_Alpha = 1.0f;
        m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, m_Alpha);
        m_Sprite.sortingOrder = HALF_SORT_ORDER;

        m_FadeState = State.FADE_OUT;
    }

    public void FadeOutRequestFull()
    {
        if (m_FadeState != State.IDLE)
        {
            return;
        }

        m_SelfTrans.position = FULL_POS;

        gameObject.SetActive(true);
        m_Alpha = 1.0f;
        m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, m_Alpha);
        // The full cover uses a higher sorting order (61 vs 59), so it draws above a half band.
        m_Sprite.sortingOrder = FULL_SORT_ORDER;

        m_FadeState = State.FADE_OUT;
    }

    public void View(bool _isTop)
    {
        // Shows the band instantly without checking or changing the fade state, so a fade already
        // running keeps overwriting the colour on the next frame.
        m_SelfTrans.position = _isTop ? TOP_POS : BOT_POS; ;
        Vector3 vec = m_SelfTrans.localScale;
        vec.y = HALF_SIZE_HEIGHT;
        m_SelfTrans.localScale = vec;
        m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_Sprite.sortingOrder = HALF_SORT_ORDER;
        gameObject.SetActive(true);
    }

    public void ViewFull()
    {
        m_SelfTrans.position = FULL_POS; ;
        Vector3 vec = m_SelfTrans.localScale;
        vec.y = FULL_SIZE_HEIGHT;
        m_SelfTrans.localScale = vec;
        m_Sprite.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        m_Sprite.sortingOrder = FULL_SORT_ORDER;
        gameObject.SetActive(true);
    }
}
