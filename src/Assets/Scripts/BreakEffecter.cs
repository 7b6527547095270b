/*
 * Breakable 2D object: a hit on the detector collider that carries enough momentum, with a trigger
 * collider along the motion direction, removes the root body and hides the covers. It then gives
 * each child under "Parts" its own Rigidbody2D and a random push. Start records the root's and
 * every child's transform and registers reset delegates with the QuestionBase on the "quest_main"
 * object. Those delegates restore the transforms, strip the part bodies and rebuild the root body
 * through ResetAction. If Start returns early outside the game, none of this state exists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BreakObject : MonoBehaviour
{
    public float breakPower = 200f;
    public Vector2 explosionPower = new Vector2(200, 100);
    public Vector2 explosionScale = new Vector2(1, 1);
    public SpriteRenderer[] covers;
    public GameObject detector;
    public float partsMass;
    public float explosionAngler;
    public bool fourcePositiveX;
    public bool fourcePositiveY;
    public bool fourceNegativeX;
    public bool fourceNegativeY;
    public string[] ignoreTags;

    public event Action pOnBreaked;

    private bool mIsBreak;
    private bool mInitialKinematic;
    private Rigidbody2D mRootBody;
    private float mMass;
    private Transform mPartsRoot;
    private List<GameObject> mChilds;
    /// <summary>
    /// Keyed by the instance ID of a "draw_root" parent; the value counts how many of its colliders
    /// are currently touching the detector.
    /// </summary>
    private Dictionary<int, int> mDrawHitted;

    public bool IsBreak
    {
        get
        {
            return this.mIsBreak;
        }
    }

    public void AddOnBreakEvent(Action pEvent)
    {
        this.pOnBreaked += pEvent;
    }

    public void Break()
    {
        this.mIsBreak = true;
        Destroy(this.mRootBody);
        this.SetCoverVisible(false);
        this.detector.GetComponent<Collider2D>().enabled = false;

        for (int i = 0; i < this.mPartsRoot.childCount; i++)
        {
            GameObject _node = this.mPartsRoot.GetChild(i).gameObject;
            Rigidbody2D _body = _node.AddComponent<Rigidbody2D>();

            _body.mass = this.partsMass;

            // Random.Range(0, 2) yields 0 or 1, so the sign is -1 or +1; both axes share this sign
            // and magnitude before scaling.
            float _power = UnityEngine.Random.Range(this.explosionPower.x, this.explosionPower.y) * ((UnityEngine.Random.Range(0, 2) % 2 != 0) ? 1 : -1) *_body.mass;

			float x = _power * this.explosionScale.x;
			float y = _power * this.explosionScale.y;
			// The negative flags are checked after the positive ones, so they win when both are
			// set; e.g. _power -300 with scale (1,1) and fourcePositiveY gives (-300, 300).
			if (fourcePositiveX)
			{
				x = Mathf.Abs(x);
			}
			if (fourcePositiveY)
			{
				y = Mathf.Abs(y);
			}
			if (fourceNegativeX)
			{
				x = -Mathf.Abs(x);
			}
			if (fourceNegativeY)
			{
				y = -Mathf.Abs(y);
			}

			_body.AddForce(new Vector2(x,y));
            _body.angularVelocity += this.explosionAngler * UnityEngine.Random.Range(0.5f, 1);
        }

        // Safe to invoke with no external subscribers because Start adds an empty handler;
        // invoking a C# event that has no handlers would throw.
        this.pOnBreaked();
    }

    private void Start()
    {
        if (!ExtendUtil.IsInGame())
        {
            return;
        }
        this.mDrawHitted = new Dictionary<int,int>();
        this.pOnBreaked += () => { };
        this.mRootBody = ExtendUtil.GetRigidbody(this.gameObject);
        // Mass and kinematic state are kept so ResetAction can rebuild an identical root body
        // after Break destroys it.
        this.mInitialKinematic = this.mRootBody.isKinematic;
        this.mMass = this.mRootBody.mass;
        this.mPartsRoot = this.gameObject.transform.FindChild("Parts");
        this.mChilds = new List<GameObject>();

        GameObject _mainSapwner = GameObject.FindGameObjectWithTag("quest_main");
        QuestionBase _sapwner = _mainSapwner.GetComponent<QuestionBase>();

        // Direct children, including the Parts container itself, are recorded first; the part
        // objects under Parts are added next so their local transforms are also restored.
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            GameObject _child = this.gameObject.transform.GetChild(i).gameObject;
            this.mChilds.Add(_child);
        }

        for (int i = 0; i < this.mPartsRoot.childCount; i++)
        {
            GameObject _child = this.mPartsRoot.GetChild(i).gameObject;

            // Parts must not collide with the detector, or their own motion would keep registering
            // hits on it.
            Physics2D.IgnoreCollision(_child.GetComponent<Collider2D>(),
                this.detector.GetComponent<Collider2D>());
            this.mChilds.Add(_child);
        }

        Vector3 _positionLog = this.gameObject.transform.position;
        Vector3 _scaleLog = this.gameObject.transform.localScale;
        Vector3 _rotationLog = this.gameObject.transform.localEulerAngles;

        // The root's transform is captured in world position but local scale and rotation; this
        // delegate is registered before the children's ones.
        _sapwner.RegisterResetDelegate(() =>
        {
            this.gameObject.transform.position = _positionLog;
            this.gameObject.transform.localScale = _scaleLog;
            this.gameObject.transform.localEulerAngles = _rotationLog;
            this.ResetAction();
        });

        foreach (GameObject node in this.mChilds)
        {
            GameObject _obj = node;
            Vector3 _position = node.transform.localPosition;
            Vector3 _scale = node.transform.localScale;
            Vector3 _rotation = node.transform.localEulerAngles;
            _sapwner.RegisterResetDelegate(() =>
            {
                _obj.transform.localPosition = _position;
                _obj.transform.localScale = _scale;
                _obj.transform.localEulerAngles = _rotation;

                // Removes the Rigidbody2D that Break added so the part goes back to moving with
                // its parent.
                Rigidbody2D _body = _obj.GetComponent<Rigidbody2D>();
                if (_body != null)
                {
                    Destroy(_body);
                }
            });
        }

        this.SetCollisionEvent();
    }

    private void ResetAction()
    {
        if (this.mIsBreak)
        {
            // Break destroyed the original body, so a fresh one is added before its settings are
            // restored.
            this.mRootBody = this.gameObject.AddComponent<Rigidbody2D>();
        }
        this.mRootBody.mass = this.mMass;
        this.mRootBody.velocity = Vector3.zero;
        this.mRootBody.angularVelocity = 0;
        this.mRootBody.isKinematic = this.mInitialKinematic;
        this.mIsBreak = false;
        this.SetCoverVisible(true);
        this.detector.GetComponent<Collider2D>().enabled = true;
    }

    private void SetCollisionEvent()
    {
        EventTarget _collisionEvent = this.detector.AddComponent<EventTarget>();

        _collisionEvent.AddOnHitAction(
            (Collider2D pCollider) =>
            {
                // Hits from this object's own parts are ignored.
                bool _isChild = false;
                if (pCollider.gameObject.transform.parent)
                {
                    _isChild = pCollider.gameObject.transform.parent.Equals(this.mPartsRoot);
                }

                bool _drawCheck = false;
                GameObject _object = pCollider.gameObject.transform.parent ? pCollider.gameObject.transform.parent.gameObject : null;
                // A drawn shape may touch the detector with several colliders; only the first
                // contact per draw_root counts, and later ones set _drawCheck and are skipped.
                if (_object != null && _object.tag.Equals("draw_root"))
                {
                    int _key = _object.GetInstanceID();
                    _drawCheck = this.mDrawHitted.ContainsKey(_key);
                    if (_drawCheck)
                    {
                        this.mDrawHitted[_key]++;
                    }
                    else
                    {
                        this.mDrawHitted.Add(_key, 1);
                    }
                }
                if (this.mIsBreak || _isChild || !this.IsValidTag(pCollider.gameObject.tag) || pCollider.isTrigger || _drawCheck)
                {
                    return;
                }

                Rigidbody2D _body = ExtendUtil.GetRigidbody(pCollider.gameObject);
                float _mass = this.mRootBody.mass;
                float _power = this.CalcPower(this.mRootBody, _body);
                // The ray follows the root's direction of motion, or points straight up when the
                // root is kinematic and has no meaningful velocity.
                Vector2 _velocity = this.mRootBody.isKinematic ? Vector2.up : this.mRootBody.velocity.normalized;
                RaycastHit2D[] _rayresult = Physics2D.RaycastAll(this.detector.transform.position, _velocity);
                bool _enableTrigger = false;
                foreach (RaycastHit2D _hit in _rayresult)
                {
                    if (!_hit.collider.isTrigger)
                    {
                        continue;
                    }
                    _enableTrigger = true;
                }

                // Both conditions must hold: momentum above breakPower and at least one trigger
                // collider hit by the ray.
                if (_power > this.breakPower)
                {
                    if (_enableTrigger)
                    {
                        this.Break();
                    }
                }
            },
            (Collider2D pCollider) =>
            {
                GameObject _object = pCollider.gameObject.transform.parent ? pCollider.gameObject.transform.parent.gameObject : null;
                if (_object != null && _object.tag.Equals("draw_root"))
                {
                    int _key = _object.GetInstanceID();
                    if (this.mDrawHitted.ContainsKey(_key))
                    {
                        this.mDrawHitted[_key]--;
                        if (this.mDrawHitted[_key] == 0)
                        {
                            this.mDrawHitted.Remove(_key);
                        }
                    }
                }
            }
        );
    }

    /// <summary>
    /// Returns the magnitude of the summed momenta. E.g. self (0,-2) mass 1 and target (0,3) mass 2
    /// gives (0, 4), so 4. Without a target, velocity (1,1) and mass self.velocity.y × self.mass
    /// are used: self (0,-5) mass 2 gives mass -10, sum (-10,-20), about 22.4.
    /// </summary>
    private float CalcPower(Rigidbody2D pSelf, Rigidbody2D pTarget)
    {
        Vector2 _velocity0 = pSelf.velocity;
        Vector2 _velocity1 = (pTarget != null) ? pTarget.velocity : Vector2.one;
        float _mass0 = pSelf.mass;
        float _mass1 = (pTarget != null) ? pTarget.mass : pSelf.velocity.y * pSelf.mass;
        float _x = _velocity0.x * _mass0 + _velocity1.x * _mass1;
        float _y = _velocity0.y * _mass0 + _velocity1.y * _mass1;
        return UnityEngine.Mathf.Sqrt(_x * _x  + _y * _y);
    }

    /// <summary>
    /// Returns false when the tag appears in ignoreTags, so such colliders never break the object.
    /// </summary>
    private bool IsValidTag(string pTag)
    {
        foreach (string _node in this.ignoreTags)
        {
            if (_node.Equals(pTag))
            {
                return false;
            }
        }
        return true;
    }

    private void SetCoverVisible(bool pIsVisible)
    {
        foreach (SpriteRenderer _node in this.covers)
        {
            _node.enabled = pIsVisible;
        }
    }
}
