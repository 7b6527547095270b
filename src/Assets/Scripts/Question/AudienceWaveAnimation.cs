/*
 * Bobs an object above its starting position along a sine curve whose timing lags by its local x,
 * so a row of these objects forms a moving wave.
 */
using UnityEngine;

/// <summary>
/// 観客のウェーブ。
/// 一定周期で跳び上がり、横位置に応じて遅れるので、並んだ観客が波のように動く。
/// </summary>
public class AudienceWaveAnimation : MonoBehaviour
{
    // 跳び上がる高さ
    public float height = 0.3f;
    // 一回の周期（秒）
    public float interval = 1.0f;
    // 横位置1あたりの遅れ（秒）
    public float delay = 0.1f;

    private Vector3 m_BasePosition;
    private float m_Timer;

    void Start()
    {
        m_BasePosition = transform.localPosition;
        m_Timer = 0;
    }

    void Update()
    {
        m_Timer += Time.deltaTime;

        // Example: interval 1, delay 0.1 and x 2 give a 0.2-second lag. Max clips the negative
        // half of the curve, so the object rises for half a period and rests for the other half.
        float _phase = (m_Timer - m_BasePosition.x * delay) / interval * Mathf.PI * 2;
        float _y = height * Mathf.Max(0, Mathf.Sin(_phase));
        transform.localPosition = m_BasePosition + new Vector3(0, _y, 0);
    }

    /// <summary>
    /// ウェーブを最初からやり直す
    /// </summary>
    public void ResetAction()
    {
        m_Timer = 0;
        transform.localPosition = m_BasePosition;
    }
}
