/*
 * A bubble is launched from the beer server at a fixed interval. Update adds up frame time and
 * calls BeerServer.Push each time the total exceeds 0.2 seconds. Push takes a bubble from the
 * recycle pool, places it at the server and applies a force. When the judge manager reports a
 * clear, the server is stopped. Reset zeroes the timer, restarts the server and resets the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ビールサーバーから泡を一定間隔で押し出すステージ。
/// クリアしたら押し出しを止める。
/// </summary>
public class Question1014 : QuestionBase {

    private BeerServer m_BeerServer;
    private BeerBubbleRecyclePool m_bubbleRecycler;
    private const int ChainNum = 10;

    /// <summary>
    /// Seconds gathered since the last push.
    /// </summary>
    private float m_Timer = 0;

    private List<Collider2D> m_Chains = new List<Collider2D>(ChainNum);

    private const string COLLISION = "Question1014_Collision";

    /// <summary>
    /// ビールの泡を押し出すサーバー
    /// </summary>
    class BeerServer {
        private GameObject m_PushObj;

        /// <summary>
        /// Once set, Push returns at once, until Reset clears it.
        /// </summary>
        private bool m_StopPush = false;

        private Transform m_BubbleParent;

        private Transform[] m_PushDirs;

        private BeerBubbleRecyclePool m_BeerBubbleRecyclePool;

        public BeerServer(GameObject pushObj, Transform bubbleParent, Transform[] pushDirs
                          , BeerBubbleRecyclePool beerBubbleRecyclePool)
        {
            m_PushObj = pushObj;
            m_BubbleParent = bubbleParent;
            m_BeerBubbleRecyclePool = beerBubbleRecyclePool;
            m_PushDirs = pushDirs;
        }

        public void Stop() {
            m_StopPush = true;
        }

        /// <summary>
        /// BeerServer is a plain class rather than a MonoBehaviour, so Unity never calls this Start
        /// itself. It runs only through Reset.
        /// </summary>
        void Start() {
            m_StopPush = false;
        }

        public void Push() {
            if (m_StopPush) {
                return;
            }

            // The bubble is parented under the server root, and isKinematic is set to false so the
            // physics engine moves it.
            GameObject go = m_BeerBubbleRecyclePool.GetBubble();
            go.transform.position = m_PushObj.transform.position;
            Rigidbody2D bubble = go.GetComponent<Rigidbody2D>();
            go.transform.parent = m_BubbleParent;
            bubble.isKinematic = false;

            // The force is the world position of the second direction transform times 10. For
            // example, a position of (1, 2) gives a force of (10, 20).
            bubble.AddForce(m_PushDirs[1].transform.position * 10f);
        }

        public void Reset() {
            Start();
            m_BeerBubbleRecyclePool.Reset();
        }

        Vector2 PushRandomPos() {
            int index = UnityEngine.Random.Range(0, m_PushDirs.Length);

            return m_PushDirs[index].transform.position * 10f;
        }
    }

    protected override void Start()
    {
        base.Start();

        GameObject serverObj = GameObject.Find("Server");

        m_bubbleRecycler = GameObject.Find("BeerBubbleRecyclePool").GetComponent<BeerBubbleRecyclePool>();

        Transform bubbleParent = GameObject.Find("QUEST_ROOT_serverRoot").transform;
        var pushDirs = new Transform[3];
        pushDirs[0] = GameObject.Find("PushDirection0").transform;
        pushDirs[1] = GameObject.Find("PushDirection1").transform;
        pushDirs[2] = GameObject.Find("PushDirection2").transform;
        m_BeerServer = new BeerServer(serverObj, bubbleParent, pushDirs, m_bubbleRecycler);

        // ゲームクリアした時に動くのを止める
        QuestionJudgeManager judge = (QuestionJudgeManager)QuestionJudgeManager.FindObjectOfType(typeof(QuestionJudgeManager));
        // After a clear, every later Push returns early, so bubbles stop appearing.
        judge.RegisterOnGameClearDelegate(() => {
            m_BeerServer.Stop();
        });
        
        RegisterResetDelegate(() => {
            m_Timer = 0;
            m_BeerServer.Reset();
        });
    }

    protected override void Update()
    {
        base.Update();

        m_Timer += Time.deltaTime;
        // The timer is set back to 0 rather than reduced by 0.2, so any extra time is dropped. At
        // 60 frames per second a push happens about every 13 frames.
        if (m_Timer > 0.2f) {
            m_BeerServer.Push();
            m_Timer = 0;
        }
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
