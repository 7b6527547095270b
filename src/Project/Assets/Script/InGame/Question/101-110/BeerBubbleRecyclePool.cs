/*
 * Hands out bubble objects from a pool of limited size. An idle bubble is used first; if none is
 * idle, a new one is instantiated while fewer than poolSize are in use; after that, the oldest
 * bubble in use is taken back. Reset returns every bubble to the idle queue, and Init adopts the
 * bubbles already parented under this object.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ビールの泡を使い回すプール。
/// 空きがなくなったら一番古い泡を回収して使う。
/// </summary>
public class BeerBubbleRecyclePool : MonoBehaviour
{
    // 泡のプレハブ
    public GameObject bubblePrefab;
    // 泡の最大数
    public int poolSize = 30;

    // 待機中の泡
    private Queue<GameObject> m_Waiting = new Queue<GameObject>();
    // 使用中の泡（古い順）
    private Queue<GameObject> m_Using = new Queue<GameObject>();
    private bool m_Initialized = false;

    /// <summary>
    /// 泡を一つ取り出す
    /// </summary>
    public GameObject GetBubble()
    {
        // Init runs on first use rather than in Awake, so the child bubbles are adopted by
        // whichever public call comes first.
        Init();

        GameObject bubble;
        if (m_Waiting.Count > 0) {
            bubble = m_Waiting.Dequeue();
        } else if (m_Using.Count < poolSize) {
            bubble = Instantiate(bubblePrefab) as GameObject;
        } else {
            // When the pool is full, the oldest bubble is reused, and enqueuing it again below
            // moves it to the newest end. Example: with poolSize 30, 30 in use and none waiting,
            // the first bubble handed out is recycled.
            bubble = m_Using.Dequeue();
        }

        // Clearing its motion keeps a recycled bubble from keeping its old velocity and spin.
        Rigidbody2D body = bubble.GetComponent<Rigidbody2D>();
        body.velocity = Vector2.zero;
        body.angularVelocity = 0;
        bubble.SetActive(true);
        m_Using.Enqueue(bubble);
        return bubble;
    }

    /// <summary>
    /// 全ての泡をプールに戻す
    /// </summary>
    public void Reset()
    {
        Init();

        while (m_Using.Count > 0) {
            GameObject bubble = m_Using.Dequeue();
            // Bubbles destroyed elsewhere compare equal to null in Unity, so they are skipped and
            // drop out of the pool.
            if (bubble == null) {
                continue;
            }
            Rigidbody2D body = bubble.GetComponent<Rigidbody2D>();
            body.isKinematic = true;
            body.velocity = Vector2.zero;
            body.angularVelocity = 0;
            bubble.transform.parent = transform;
            bubble.transform.localPosition = Vector3.zero;
            bubble.SetActive(false);
            m_Waiting.Enqueue(bubble);
        }
    }

    // プレハブに置かれている泡を待機中にする
    private void Init()
    {
        if (m_Initialized) {
            return;
        }
        m_Initialized = true;

        for (int i = 0; i < transform.childCount; i++) {
            GameObject bubble = transform.GetChild(i).gameObject;
            bubble.SetActive(false);
            m_Waiting.Enqueue(bubble);
        }
    }
}
