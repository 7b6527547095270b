/*
 * Drives 27 balloon bodies that push themselves along their own axis every frame while slowly
 * deflating. Start finds each scene object by its numbered name and wraps it in a Ballon. The
 * wrapper sets up the Rigidbody2D, records two reference points and gives the balloon a random
 * launch velocity. Update then calls Fly on each wrapper in turn. The reset delegate restores
 * scale, centre of mass, colliders and launch velocity for all of them, and clear is reported from
 * the inherited m_GameClear flag.
 */
using System.Collections.Generic;
using UnityEngine;

// 風船の数:27
public class Question1001 : QuestionBase
{
    private const string COLLISION = "Question1001_Collision";
    private const int BallonNum = 27;
    private Ballon[] m_balllon;

    protected override void Start()
    {
        base.Start();

        // The array is sized from the constant, so scene objects QUEST_ROOT_balloon0 through
        // QUEST_ROOT_balloon26 must all exist. Each wrapper is built with push power 5 and gravity
        // scale 0.5.
        m_balllon = new Ballon[BallonNum];

        for (int i = 0; i < BallonNum; i++)
        {
            GameObject balloon = GameObject.Find("QUEST_ROOT_balloon" + i);
            m_balllon[i] = new Ballon(balloon, 5.0f, 0.5f);
        }

        // Registered with the base class so that a question reset returns every balloon to its
        // starting inflation and gives it a fresh launch velocity.
        RegisterResetDelegate(() =>
        {
            for (int i = 0; i < BallonNum; i++)
            {
                m_balllon[i].Reset();
            }
        });
    }

    protected override void Update()
    {
        base.Update();

        for (int i = 0; i < m_balllon.Length; i++)
        {
            m_balllon[i].Fly();
        }
    }

    /// <summary>
    /// Sets only the local z rotation, to a random value within rand degrees either side of the
    /// object's current world z angle, and keeps local x and y as they are.
    /// </summary>
    private void SetRandomAngleBalloon(GameObject go, float rand)
    {
        RandomAngle ra = new RandomAngle(go.transform.rotation.eulerAngles);
        go.transform.localEulerAngles = new Vector3(go.transform.localEulerAngles.x,
            go.transform.localEulerAngles.y,
            ra.SetRandomZ(rand)
            );
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }

    /// <summary>
    /// Wraps one balloon object: its Rigidbody2D, the pos0 and pos1 child points that define its
    /// thrust direction, and every Collider2D in its hierarchy. m_CanFly gates Fly while Reset
    /// rewrites state, and LooseAirEventCount counts Fly calls to pace the deflation.
    /// </summary>
    private class Ballon
    {
        private EventTarget m_EventTarget;
        private Rigidbody2D m_RBody;
        private GameObject m_Balloon;
        private Transform[] PosTrans;
        private float Power;
        private Vector2 FirstSetVector;
        private Vector2 vectorUpdate;
        private bool m_CanFly;
        private int LooseAirEventCount;
        private List<Collider2D> m_AllCollider2D = new List<Collider2D>();

        public Ballon(GameObject go, float power, float gravityScale)
        {
            m_Balloon = go;
            Power = power;
            m_RBody = go.GetComponent<Rigidbody2D>();
            m_RBody.isKinematic = false;
            m_RBody.gravityScale = gravityScale;
            // The hit listener is added to the first child, so collisions reported there drive the
            // centre-of-mass change in RegisterHitEvent.
            m_EventTarget = m_Balloon.transform.GetChild(0).gameObject.AddComponent<EventTarget>();

            PosTrans = new Transform[2];
            for (int i = 0; i < PosTrans.Length; i++)
                PosTrans[i] = go.transform.FindChild("pos" + i);

            // Centre of mass starts at pos0. UpdateInfo below needs pos0 and pos1 to be found
            // first, because it builds the launch velocity from them.
            SetCenterOfMass(PosTrans[0]);
            RegisterHitEvent();
            GetCollider2D(m_Balloon, m_AllCollider2D);

            UpdateInfo();
            m_CanFly = true;
        }

        public void Reset()
        {
            // Fly is switched off while state is rewritten and switched back on at the end.
            m_CanFly = false;
            LooseAirEventCount = 0;
            m_Balloon.transform.localScale = new Vector3(1, 1, 1);
            SetCenterOfMass(PosTrans[0]);
            UpdateInfo();
            AllColliderActive(true);
            m_RBody.isKinematic = false;
            m_CanFly = true;
        }

        public void Fly()
        {
            if (!m_CanFly) return;

            UpdateDirection(PosTrans);
            // With power 5 the factor is 3.25. Multiplying by mass makes the push independent of
            // mass: a direction of (0, 1) gives an upward force of 3.25 times the mass on each
            // call.
            float pw = Power * 0.65f;
            m_RBody.AddForce(new Vector2(vectorUpdate.x * m_RBody.mass * pw, vectorUpdate.y * m_RBody.mass * pw));

            // Every sixth call shrinks the balloon by 1 percent. Starting from scale 1, it takes
            // 114 shrinks (684 Fly calls) to pass the 0.32 floor, after which LooseAir does
            // nothing.
            LooseAirEventCount += 1;
            if (LooseAirEventCount % 6 == 0)
                LooseAir(0.99f);
        }

        public GameObject GetGameObject()
        {
            return m_Balloon;
        }

        /// <summary>
        /// Touching an object tagged field_bottom, or one whose name contains any of the listed
        /// substrings, moves the centre of mass from pos0 to the first child's local position. Only
        /// Reset moves it back.
        /// </summary>
        private void RegisterHitEvent()
        {
            string[] _collideList = new string[] { "kyaku", "stand", "beaker", "DRAW" };
            m_EventTarget.AddOnHitAction((Collision2D col) =>
            {
                if (col.gameObject.tag == "field_bottom") { SetCenterOfMass(m_Balloon.transform.GetChild(0)); }
                for (int i = 0; i < _collideList.Length; i++)
                {
                    if (col.gameObject.name.Contains(_collideList[i])) { SetCenterOfMass(m_Balloon.transform.GetChild(0)); }
                }
            });
        }

        private void SetCenterOfMass(Transform target)
        {
            m_RBody.centerOfMass = target.localPosition;
        }

        private void UpdateInfo()
        {
            UpdateDirection(PosTrans);
            // Launch velocity is the pos0-minus-pos1 vector scaled by a random factor from 3.5 to
            // 4.5. Points one unit apart therefore give a speed between 3.5 and 4.5.
            FirstSetVector = vectorUpdate * Random.Range(3.5f, 4.5f);
            m_RBody.velocity = FirstSetVector;
        }

        private void UpdateDirection(Transform[] posTrans)
        {
            // The loop advances two entries per pass, pairing index i with i + 1. With the two pos
            // points, only pos0 minus pos1 is computed; that is the thrust direction, and its
            // length is the distance between the points.
            for (int i = 0; i < posTrans.Length; i++)
                vectorUpdate = CalcVector(posTrans[i].position, posTrans[++i].position);
        }

        private void LooseAir(float acceleration)
        {
            // Shrinking stops once the x scale reaches 0.32. Otherwise x and y are multiplied by
            // the factor, and the round trip through Vector2 writes z back as 0.
            if (m_Balloon.transform.localScale.x <= 0.32f)
                return;

            Vector2 vec = m_Balloon.transform.localScale;
            vec *= acceleration;
            m_Balloon.transform.localScale = vec;
        }

        private void AllColliderActive(bool flag)
        {
            m_AllCollider2D.ForEach((x) => { x.enabled = flag; });
        }

        private Vector2 CalcVector(Vector2 vec0, Vector2 vec1)
        {
            float x = vec0.x - vec1.x;
            float y = vec0.y - vec1.y;

            return new Vector2(x, y);
        }

        /// <summary>
        /// Walks the whole hierarchy depth-first and adds the first Collider2D found on each
        /// object, so that Reset can re-enable them all together.
        /// </summary>
        private void GetCollider2D(GameObject go, List<Collider2D> cols)
        {
            if (go.GetComponent<Collider2D>()) cols.Add(go.GetComponent<Collider2D>());
            for (int i = 0; i < go.transform.childCount; i++)
            {
                GetCollider2D(go.transform.GetChild(i).gameObject, cols);
            }

        }

    }

    /// <summary>
    /// Holds a default 2D scale. Clamp raises x to at least minX but caps y at no more than minY;
    /// for example, default (0.2, 0.8) with Clamp(0.3, 0.5) returns (0.3, 0.5).
    /// </summary>
    public class ScaleManager
    {
        private Vector2 m_VecDefault;

        public ScaleManager(Vector2 vec)
        {
            m_VecDefault = vec;
        }

        public Vector2 Clamp(float minX, float minY)
        {
            float _x = m_VecDefault.x;
            float _y = m_VecDefault.y;
            if (m_VecDefault.x < minX) _x = minX;
            if (m_VecDefault.y > minY) _y = minY;
            return new Vector2(_x, _y);
        }
    }

    /// <summary>
    /// Stores a base Euler angle and returns values picked uniformly within plus or minus the given
    /// spread around it. SetRandom covers x and y, and SetRandomZ covers only z.
    /// </summary>
    public class RandomAngle
    {
        private Vector3 m_DefaultAngle;

        public RandomAngle(Vector3 angle)
        {
            m_DefaultAngle = angle;
        }

        public Vector2 SetRandom(float randomAngle)
        {
            float randAngleX = Random.Range(m_DefaultAngle.x - randomAngle, m_DefaultAngle.x + randomAngle);
            float randAngleY = Random.Range(m_DefaultAngle.y - randomAngle, m_DefaultAngle.y + randomAngle);
            return new Vector2(randAngleX, randAngleY);
        }

        public float SetRandomZ(float randomAngle)
        {
            float rand = Random.Range(m_DefaultAngle.z - randomAngle, m_DefaultAngle.z + randomAngle);
            return rand;
        }
    }

}
