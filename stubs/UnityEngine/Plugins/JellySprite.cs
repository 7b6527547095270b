// Stand-in for the Jelly Sprites plug-in (soft-body sprites): at Start a jelly builds its reference points, a
// central point and a ring of points with circle colliders and bodies, under "<name> Reference Points"; the
// points pass their contacts on to the jelly's object as OnJelly* messages. Nothing is drawn or simulated.
using UnityEngine;

public abstract class JellySprite : MonoBehaviour
{
    public int m_RadiusPoints = 8;
    public float m_SphereRadius = 0.25f;
    public float m_Mass = 1f;
    public float m_GravityScale = 1f;
    public bool m_LockRotation = true;
    public Vector2 m_SoftBodyScale = Vector2.one;

    public class JellyCollider2D
    {
        public Collider2D Collider2D { get; set; }
        public JellySpriteReferencePoint ReferencePoint { get; set; }
    }

    public class JellyCollision2D
    {
        public Collision2D Collision2D { get; set; }
        public JellySpriteReferencePoint ReferencePoint { get; set; }
    }

    GameObject m_ReferencePointParent;
    public GameObject CentralPoint { get; private set; }

    protected virtual void Start()
    {
        if (m_ReferencePointParent != null) return;
        m_ReferencePointParent = new GameObject(name + " Reference Points");
        m_ReferencePointParent.transform.SetParent(transform.parent, false);
        m_ReferencePointParent.AddComponent<UnityJellySprite.UnityJellySprite>().enabled = false;
        CentralPoint = AddPoint(name + " Central Ref Point", Vector2.zero);
        var s = transform.lossyScale;
        // Only colliders and bodies are made here. No springs join the ring to the central point,
        // so each point moves on its own, unlike in the Jelly Sprites plug-in, whose springs hold
        // the jelly's shape.
        for (int i = 0; i < m_RadiusPoints; i++)
        {
            float a = i * Mathf.PI * 2 / m_RadiusPoints;
            AddPoint(name + " Ref Point " + (i + 1), new Vector2(Mathf.Cos(a) * 0.5f * s.x * m_SoftBodyScale.x, Mathf.Sin(a) * 0.5f * s.y * m_SoftBodyScale.y));
        }
    }

    GameObject AddPoint(string pointName, Vector2 offset)
    {
        var p = new GameObject(pointName);
        p.transform.SetParent(m_ReferencePointParent.transform, false);
        p.transform.position = transform.position + (Vector3)offset;
        p.layer = gameObject.layer;
        p.AddComponent<CircleCollider2D>().radius = m_SphereRadius;
        var body = p.AddComponent<Rigidbody2D>();
        body.mass = m_Mass / (m_RadiusPoints + 1);
        body.gravityScale = m_GravityScale;
        body.fixedAngle = m_LockRotation;
        p.AddComponent<JellySpriteReferencePoint>().ParentJelly = gameObject;
        return p;
    }
}

public class JellySpriteReferencePoint : MonoBehaviour
{
    public GameObject ParentJelly { get; set; }

    void Forward(string message, object arg)
    {
        if (ParentJelly != null) ParentJelly.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    void OnCollisionEnter2D(Collision2D c) { Forward("OnJellyCollisionEnter2D", new JellySprite.JellyCollision2D { Collision2D = c, ReferencePoint = this }); }
    void OnCollisionExit2D(Collision2D c) { Forward("OnJellyCollisionExit2D", new JellySprite.JellyCollision2D { Collision2D = c, ReferencePoint = this }); }
    void OnTriggerEnter2D(Collider2D c) { Forward("OnJellyTriggerEnter2D", new JellySprite.JellyCollider2D { Collider2D = c, ReferencePoint = this }); }
    void OnTriggerExit2D(Collider2D c) { Forward("OnJellyTriggerExit2D", new JellySprite.JellyCollider2D { Collider2D = c, ReferencePoint = this }); }
}

namespace UnityJellySprite
{
    public class UnityJellySprite : JellySprite { }
}
