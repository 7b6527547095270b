/*
 * Clears when the left, center and right checkpoints are all passed in one run and ClearJudge then
 * finds all three flags set. ThroughCheckPoint and ExitCheckPoint map a checkpoint name to an area
 * and set or clear its flag; a side entry before the center starts a new run and records that
 * side, and ClearJudge either clears or wipes the flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question253 : QuestionBase
{

    private const string COLLISION = "Question253_Collision";

    private bool[] m_CheckPoint;
    private Dictionary<string, ClearArea> m_CheckPointIndex;
    private ClearArea m_EnterPoint;

    private const string LEFT_POINT = "left_clear_target";
    private const string RIGHT_POINT = "right_clear_target";
    private const string CENTER_POINT = "clear_target";

    /// <summary>
    /// The values 0, 1 and 2 index m_CheckPoint, so CENTER is slot 1.
    /// </summary>
    private enum ClearArea
    {
        LEFT,
        CENTER,
        RIGHT
    }

    protected override void Start()
    {
        base.Start();

        GameObject obj = GameObject.FindGameObjectWithTag(TAG_COLLISION);
        obj.AddComponent(System.Type.GetType(COLLISION));
        SpriteRenderer spRend = obj.GetComponent<SpriteRenderer>();
        spRend.color = m_Color;
        m_CheckPoint = new bool[3];
        m_CheckPointIndex = new Dictionary<string, ClearArea>();
        m_CheckPointIndex.Add(LEFT_POINT, ClearArea.LEFT);
        m_CheckPointIndex.Add(CENTER_POINT, ClearArea.CENTER);
        m_CheckPointIndex.Add(RIGHT_POINT, ClearArea.RIGHT);

    }

    protected override void Update()
    {

        base.Update();

    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion() {

        for(int index = 0; index < m_CheckPoint.Length; ++index)
        {
            m_CheckPoint[index] = false;
        }

        base.ResetQuestion();
    }

    public void ThroughCheckPoint(string type)
    {
        Debug.Log("ThroughCheckPoint " + type);
        // A name not in the dictionary makes the indexer throw KeyNotFoundException.
        ClearArea setPoint = m_CheckPointIndex[type];
        // Example: entering LEFT gives [T,F,F] with LEFT as entry, then CENTER [T,T,F], then RIGHT
        // [T,T,T]; entering a side again before the center restarts the run.
        if(setPoint != ClearArea.CENTER && !m_CheckPoint[1])
        {
            InitCheckPoint();
            m_EnterPoint = setPoint;
            Debug.Log("Init -> " + setPoint);
        }
        m_CheckPoint[(int)setPoint] = true;
    }

    public void ExitCheckPoint(string type)
    {
        ClearArea exitPoint = m_CheckPointIndex[type];
        Debug.Log(exitPoint);
        // Leaving the side that was not the entry side clears its flag: after entering on the
        // left, exiting the right checkpoint sets RIGHT back to false.
        if(exitPoint != ClearArea.CENTER && exitPoint != m_EnterPoint)
        {
            Debug.Log("OUT" + exitPoint + " " + m_EnterPoint);
            m_CheckPoint[(int)exitPoint] = false;
        }
    }

    public void ClearJudge()
    {
        int count = 0;
        for(int index = 0; index < m_CheckPoint.Length; ++index)
        {
            if(m_CheckPoint[index])
            {
                count++;
            }
        }

        if(count == m_CheckPoint.Length)
        {
            GameClear();
        }
        else
        {
            InitCheckPoint();
        }
    }

    void InitCheckPoint()
    {
        for (int index = 0; index < m_CheckPoint.Length; ++index)
        {
            m_CheckPoint[index] = false;
        }
    }
}
