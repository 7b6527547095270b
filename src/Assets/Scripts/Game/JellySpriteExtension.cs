/*
 * Builds physics joints around a soft-body sprite's reference points and lets the body be broken
 * apart and restored. On its first Update it finds the "<name> Reference Points" object, stores
 * that object's children as outline colliders and registers a reset delegate for each of them with
 * the main question. Then, as configured, it keeps contents from touching the central point, ties
 * a point to an outside Rigidbody2D, links the outline colliders in a ring and joins its centre to
 * another jelly's centre. BreakJelly shrinks the colliders, separates them and disables their
 * joints, and the reset delegates undo each of those changes.
 */
using UnityEngine;
using UnityJellySprite;
using System;
using System.Collections.Generic;
using Contents;

public class JellySpriteExtension : MonoBehaviour
{
	/// <summary>
	/// Chooses how ConnectOutlineColliders links neighbouring outline points; frequency and
	/// dampingRatio are read only for the Spring choice.
	/// </summary>
	[Serializable]
	public class JelleyOutlineSetting
	{
		public enum ConnectSystem
		{
			Distance,
			Spring
		}

        public ConnectSystem connectSystem;
        public float frequency;
        public float dampingRatio;
	}

    public bool isConnectColliders;

    public JelleyOutlineSetting connectSetting;

    /// <summary>
    /// When set, its central ref point is joined to this jelly's central ref point by one
    /// DistanceJoint2D per anchor pair.
    /// </summary>
    public JellySprite connectedJelly;

    /// <summary>
    /// When true, Init makes every pair of outline colliders call IgnoreChildlenCollisions on each
    /// other.
    /// </summary>
    public bool ignoreCollision;
    public Rigidbody2D connectedBody;
    /// <summary>
    /// -1 selects the central ref point as this jelly's end of the spring; any other value selects
    /// "&lt;name&gt; Ref Point &lt;n&gt;".
    /// </summary>
    public int connectedNumber;
    /// <summary>
    /// Fixed rest length and frequency of the SpringJoint2D made by ConnectRigidbody.
    /// </summary>
    public float jointDistance;
    public float frequency;

    /// <summary>
    /// The first Collider2D of each entry is kept from touching the central point, and after
    /// BreakJelly from touching any outline collider.
    /// </summary>
    public GameObject[] contents;


    private UnityJellySprite.UnityJellySprite jelly;
    private GameObject rootObject;
    /// <summary>
    /// Children of the reference-points object, filled by Init; every other method indexes this
    /// array, so Init must run first.
    /// </summary>
    private GameObject[] colliders;
    private bool initialized;

    /// <summary>
    /// Searches the outline colliders for the first AnchoredJointLineRenderer and returns null if
    /// none has one; ConnectRigidbody adds one to the point it springs from.
    /// </summary>
    public AnchoredJointLineRenderer LineRenderer {
        get {
            AnchoredJointLineRenderer target = null;
            for (int i = 0; i < colliders.Length; i++) {
                target = colliders[i].GetComponent<AnchoredJointLineRenderer>();
                if (target != null) {
                    break;
                }
            }
            return target;
        }
    }



    /// <summary>
    /// Runs setup once, on the first frame; initialized is set before Init, so a failing setup is
    /// not retried. Init must come before the connect steps because they read colliders.
    /// </summary>
    public void Update() {
        if (!initialized) {
            initialized = true;
            this.Init();
            this.InitContents();
            if(connectedBody != null) {
                ConnectRigidbody();
            }
            if (isConnectColliders) {
                ConnectOutlineColliders();
            }
            if (connectedJelly != null) {
                ConnectCenterOfJelly(connectedJelly);
            }

        }
    }

    public void Init() {
        // The reference points are looked up by name, so they must exist by the first Update and
        // be named with this object's name as a prefix.
        rootObject = GameObject.Find(gameObject.name + " Reference Points");
        jelly = rootObject.GetComponent<UnityJellySprite.UnityJellySprite> ();
        Transform root = rootObject.transform;
        colliders = new GameObject[root.childCount];
        for (int i = 0; i < root.childCount; ++i) {
            colliders[i] = root.GetChild(i).gameObject;
            // Each point's pose and radius are captured here, before any joint or break changes
            // them.
            this.SetResetDelegate(colliders[i]);
        }

        if (ignoreCollision) {
            IgnoreCollidersCollision();
        }
    }

    public void InitContents() {
        if (contents == null) return;
        // The first collider of every content is set to skip the central ref point, so contents
        // and the centre pass through each other.
        Collider2D target = GameObject.Find(gameObject.name + " Central Ref Point").GetComponent<Collider2D>();
        for (int i = 0; i < contents.Length; ++i) {
            Collider2D collider = contents[i].GetComponent<Collider2D>();
            Physics2D.IgnoreCollision(collider, target);
        }
    }

    public void ConnectOutlineColliders() {
        for (int i = 0; i < colliders.Length; ++i) {
            GameObject collider = colliders[i];
            // Index 0 gets no joint and is never a target; each later point joins the next, and
            // the last wraps to index 1, closing a ring. With five points: 1→2, 2→3, 3→4, 4→1.
            if (i > 0) {
                int connectIndex = i == colliders.Length - 1? 1: i + 1;
                GameObject connectedCollider = colliders[connectIndex].gameObject;
                // The current world distance becomes the rest length, so the ring keeps the shape
                // it had at setup.
                float distance = Vector2.Distance(collider.transform.position, connectedCollider.transform.position);
                AnchoredJoint2D joint = null;
                switch (connectSetting.connectSystem) {
                    case JelleyOutlineSetting.ConnectSystem.Distance:
                        var portion1 = collider.AddComponent<DistanceJoint2D>();
                        portion1.distance = distance;
                        joint = portion1;
                        break;
                    case JelleyOutlineSetting.ConnectSystem.Spring:
                        var portion2 = collider.AddComponent<SpringJoint2D> ();
                        portion2.dampingRatio = connectSetting.dampingRatio;
                        portion2.frequency = connectSetting.frequency;
                        portion2.distance = distance;
                        joint = portion2;
                        break;
                }
                
                joint.connectedBody = connectedCollider.GetComponent<Rigidbody2D>();
                joint.autoConfigureConnectedAnchor = false;
            }
        }
    }

    /// <summary>
    /// Pairs this object's children named with "anchor" and those named with "connectedAnchor" by
    /// their order; IndexOf is case-sensitive, so "connectedAnchor" does not match "anchor".
    /// </summary>
    public void ConnectCenterOfJelly(JellySprite pJelly) {
        List<Vector3> anchors = new List<Vector3>();
        List<Vector3> connectedAnchors = new List<Vector3>();
        for (int i = 0; i < this.transform.childCount; ++i) {
            Transform child = this.transform.GetChild(i);
            int result1 = child.gameObject.name.IndexOf("anchor");
            int result2 = child.gameObject.name.IndexOf("connectedAnchor");
            if (result1 > -1) {
                anchors.Add(child.position);
            } else if (result2 > -1) {
                connectedAnchors.Add(child.position);
            }
        }

        // Without marked anchors, each side falls back to its own object position, which gives one
        // joint with zero offsets.
        if (anchors.Count == 0)
        {
            anchors.Add(gameObject.transform.position);
        }

        if (connectedAnchors.Count == 0)
        {
            connectedAnchors.Add(pJelly.gameObject.transform.position);
        }

        GameObject selfCenter = GameObject.Find(gameObject.name + " Central Ref Point");
        GameObject connectedCenter = GameObject.Find(pJelly.gameObject.name + " Central Ref Point");

        // One joint is made per entry in anchors, each read against connectedAnchors at the same
        // index, so connectedAnchors needs at least as many entries.
        for (int i = 0; i < anchors.Count; ++i) {
            DistanceJoint2D sj = selfCenter.AddComponent<DistanceJoint2D>();
            sj.connectedBody = connectedCenter.GetComponent<Rigidbody2D>();
            // Anchors are stored as world offsets from each object's position, without rotation or
            // scale, and the rest length is their world distance at setup.
            sj.anchor = anchors[i] - gameObject.transform.position;
            sj.connectedAnchor = connectedAnchors[i] - pJelly.gameObject.transform.position;
            sj.distance = Vector3.Distance(anchors[i], connectedAnchors[i]);
            sj.enableCollision = true;
        }
    }

    public void ConnectRigidbody() {
        string centerName = gameObject.name + " Central Ref Point";
        string pointName = gameObject.name + " Ref Point " + connectedNumber;

        GameObject target = connectedNumber != -1 ? GameObject.Find(pointName) : GameObject.Find(centerName);
        GameObject connected = connectedBody.gameObject;
        SpringJoint2D sj = target.AddComponent<SpringJoint2D> ();
        // Auto-configure is turned off so that jointDistance, not the distance at creation, sets
        // the rest length.
        sj.autoConfigureDistance = false;
        sj.autoConfigureConnectedAnchor = false;
        sj.distance = jointDistance;

        sj.connectedBody = connectedBody;
        sj.frequency = frequency;

        // The line renderer sits on the same point as the joint, which is where the LineRenderer
        // property later finds it.
        var lineRenderer = target.AddComponent<AnchoredJointLineRenderer> ();
        if (connectedNumber != -1) {
            lineRenderer.RefleshJointIndex (1);
        }
    }

    /// <summary>
    /// Registers the delegate only when an object tagged quest_main with a QuestionBase exists;
    /// otherwise this point is never restored.
    /// </summary>
    public void SetResetDelegate(GameObject pObject) {
        Vector3 position = pObject.transform.position;
        Vector3 rotation = pObject.transform.localEulerAngles;
        float radius = pObject.GetComponent<CircleCollider2D>().radius;

        GameObject mainQuestion = GameObject.FindGameObjectWithTag("quest_main");
        if (mainQuestion != null) {
            QuestionBase questionComponent = mainQuestion.GetComponent<QuestionBase>();
            if (questionComponent != null) {
                questionComponent.RegisterResetDelegate(delegate() {
                    // A point that has been destroyed is skipped.
                    if (pObject == null) return ;
                    pObject.transform.position = position;
                    pObject.transform.localEulerAngles = rotation;

                    Rigidbody2D rigidbody = pObject.GetComponent<Rigidbody2D>();
                    rigidbody.velocity = Vector3.zero;
                    rigidbody.angularVelocity = 0;

                    // The radius is restored because BreakJelly halves it.
                    CircleCollider2D collider = pObject.GetComponent<CircleCollider2D>();
                    collider.radius = radius;

                    // Collision with every other outline collider and with contents is turned back
                    // on, undoing BreakJelly; the central ref point skips contents, so the ignore
                    // set by InitContents stays.
                    for (int i = 0; i < colliders.Length; ++i) {
                        Collider2D targetCollider = colliders[i].GetComponent<Collider2D>();
                        if (!collider.Equals(targetCollider)) {
                            Physics2D.IgnoreCollision(collider, targetCollider, false);
                        }
                    }

                    for (int i = 0; i < contents.Length; ++i) {
                        if (pObject.name.Equals(gameObject.name + " Central Ref Point")) continue;
                        Physics2D.IgnoreCollision(collider, contents[i].GetComponentList<Collider2D>()[0], false);
                    }

                    // Joints disabled by BreakJelly are enabled again.
                    AnchoredJoint2D[] joints = pObject.GetComponents<AnchoredJoint2D>();

                    foreach (var j in joints) {
                        j.enabled = true;
                    }
                });
            }
        }
    }

    /// <summary>
    /// For each outline point: halve its radius, stop it touching contents and the other points,
    /// and disable its joints. Contents get a random push of x in [-500, 500] and y in [25, 100]
    /// once per outline point, so with eight points each content is pushed eight times.
    /// </summary>
    public void BreakJelly() {
        for (int i = 0; i < colliders.Length; ++i) {
            GameObject collider = colliders[i];
            CircleCollider2D circle = colliders[i].GetComponent<CircleCollider2D>();

            circle.radius = circle.radius / 2.0f;

            for (int j = 0; j < contents.Length; ++j) {
                Collider2D contentsCollider = contents[j].GetComponentList<Collider2D>()[0];

            	Physics2D.IgnoreCollision(circle, contentsCollider);
                Rigidbody2D contentsRigidbody = contents[j].GetRigidbody();
                if (contentsRigidbody != null) {
                    contentsRigidbody.AddForce(new Vector2(UnityEngine.Random.Range(-500.0f, 500.0f), UnityEngine.Random.Range(25.0f, 100.0f)));
                }
            }

            for (int j = 0; j < colliders.Length; ++j) {
                if (i != j) {
                    Collider2D targetCollider = colliders[j].GetComponent<Collider2D>();
                    Physics2D.IgnoreCollision(circle, targetCollider);
                }
            }

            AnchoredJoint2D[] joints = colliders[i].GetComponents<AnchoredJoint2D>();
            Debug.Log(joints.Length);
            for (int j = 0; j < joints.Length; ++j) {
                joints[j].enabled = false;
            }

            // The property searches all points again on each pass, so Cut runs once per outline
            // point on the first renderer found.
            if (LineRenderer != null) {
                LineRenderer.Cut();
            }

        }
    }

    /// <summary>
    /// Visits each ordered pair of distinct points, so every pair is handled in both directions.
    /// </summary>
    private void IgnoreCollidersCollision() {
        foreach (var current in this.colliders) {
            foreach (var child in this.colliders) {
                if (current.GetInstanceID() != child.GetInstanceID()) {
                	current.IgnoreChildlenCollisions(child);
                }
            }
        }
    }


}
