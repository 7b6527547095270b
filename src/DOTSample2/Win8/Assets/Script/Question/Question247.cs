/*
 * Clears once every tagged collision object has been reported through Count. Start turns gravity
 * off, makes each parent body dynamic, and gives each Question247_Collision the index it has in
 * m_Renderers, so Count(id) can mark that sprite red; ResetQuestion empties the list and turns all
 * sprites white again.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question247 : QuestionBase
{

    private const string COLLISION = "Question247_Collision";
    private List<int> m_ClearObjects;
    private SpriteRenderer[] m_Renderers;

    protected override void Start()
    {
        // Gravity is switched to zero before the base setup runs.
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityManagerScript.Gravity.ZERO_GRAVITY);
        base.Start();
        m_ClearObjects = new List<int>();
        GameObject[] objs = GameObject.FindGameObjectsWithTag(TAG_COLLISION);
        m_Renderers = new SpriteRenderer[objs.Length];
        for (int index = 0; index < objs.Length; ++index)
        {
            Rigidbody2D body = objs[index].transform.parent.transform.GetComponent<Rigidbody2D>();
            body.isKinematic = false;

            Question247_Collision collision = objs[index].AddComponent<Question247_Collision>();
            collision.id = index;
            m_Renderers[index] = objs[index].GetComponent<SpriteRenderer>();
        }
    }

    protected override void Update()
    {
        base.Update();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        m_ClearObjects.Clear();
        for(int index = 0; index < m_Renderers.Length; ++index)
        {
            m_Renderers[index].color = Color.white;
        }
        base.ResetQuestion();
    }

    public void Count(int id)
    {
        // A repeated id is ignored, so the list length equals the number of distinct objects hit;
        // with 4 objects the fourth new id clears.
        if (m_ClearObjects.IndexOf(id) == -1)
        {
            m_ClearObjects.Add(id);
            m_Renderers[id].color = Color.red;

            if (m_ClearObjects.Count == m_Renderers.Length)
            {
                GameClear();
            }
        }
    }
}
