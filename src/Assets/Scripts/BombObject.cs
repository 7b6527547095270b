/*
 * Runs an expanding-blast effect. Collision with an object whose parent is tagged "draw_root"
 * calls Ignite, which freezes the body, grows it to maxSize, tweens its color, and swaps the
 * normal colliders for areaCollider. Hits on that area collider, delivered through an EventTarget,
 * push each eligible rigidbody away from the blast center once per explosion. When the scale tween
 * ends, the bomb hides itself. ResetAction is registered with the "quest_main" QuestionBase and
 * restores the logged scale, color, kinematic flag and colliders.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BombObject : MonoBehaviour
{
    [Serializable]
    public class ExplodeColorSettings
    {
        public SpriteRenderer targetRenderer;
        public Color explodeColor;
    }

    /// <summary>
    /// Scale and color captured at Start, so ResetAction can restore them after an explosion.
    /// </summary>
    private class LogInfo
    {
        public Vector3 scale;
        public Color color;

        public LogInfo(Vector3 scale, Color color)
        {
            this.scale = scale;
            this.color = color;
        }
    }

    public float power;
    public float lifeTime;
    public Vector2 maxSize;
    public GameObject centerOffset;
    public Collider2D areaCollider;
    public Collider2D[] bombCollision;
    public GameObject[] ignoreObjects;
    public string[] ignoreTags;
    public ExplodeColorSettings colorSettings;

    private bool hasEffect;
    private bool isExploded;
    private LogInfo log;
    /// <summary>
    /// Instance ids of bodies already pushed during the current explosion. It is cleared on reset.
    /// </summary>
    private List<int> areadyHitted;
    private Rigidbody2D selfRigidbody;
    private AnimationNode scaleAnim;
    private AnimationNode colorAnim;
    private bool isKinematicLog;

    public bool HasEffect
    {
        get
        {
            return this.hasEffect;
        }
    }

    public bool IsExploded
    {
        get
        {
            return this.isExploded;
        }
    }

    /// <summary>
    /// Outside the game only the default color settings are filled in. In game,
    /// colorSettings.targetRenderer must be set, because a color AnimationNode is added to its
    /// object. With a rigidbody present, scale is tweened and logged on the rigidbody's object
    /// instead of this one.
    /// </summary>
    private void Start()
    {
        if (!ExtendUtil.IsInGame())
        {
            SetDefaulrColorSetting();
            return;
        }

        SpriteRenderer effectTarget = this.colorSettings.targetRenderer;

        this.log = new LogInfo(this.gameObject.transform.localScale,
            effectTarget != null ? effectTarget.color : Color.white);

        this.selfRigidbody = ExtendUtil.GetRigidbody(this.gameObject);
        this.areadyHitted = new List<int>();
        if (selfRigidbody != null)
        {
            this.log.scale = this.selfRigidbody.gameObject.transform.localScale;
            this.scaleAnim = this.selfRigidbody.gameObject.AddComponent<AnimationNode>();
            this.isKinematicLog = this.selfRigidbody.isKinematic;
        }
        else
        {
            this.scaleAnim = this.gameObject.AddComponent<AnimationNode>();
        }
        this.colorAnim = this.colorSettings.targetRenderer.gameObject.AddComponent<AnimationNode>();

        EventTarget eventTarget = this.areaCollider.gameObject.AddComponent<EventTarget>();
        this.SetExplosionColliderEvent(eventTarget);

        // The blast area stays off until Ignite, so it pushes nothing before an explosion.
        this.areaCollider.enabled = false;
        
        QuestionBase mainSapwner = GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>();
        mainSapwner.RegisterResetDelegate(this.ResetAction);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        var draw = collision.collider.gameObject.transform.parent;

        if (draw != null && draw.gameObject.tag.Equals("draw_root"))
        {
            this.Ignite();
        }
    }

    /// <summary>
    /// The hasEffect guard stops a second ignition while the blast is still growing. maxSize is a
    /// Vector2, so the target scale has a z of 0.
    /// </summary>
    public void Ignite()
    {
        if (this.hasEffect) return;

        this.hasEffect = true;
        this.isExploded = true;

        if (this.selfRigidbody != null)
        {
            this.selfRigidbody.isKinematic = true;
        }
        this.scaleAnim.AnimateScale(this.maxSize, this.lifeTime,
            () =>
            {
                this.hasEffect = false;
                this.SetStatus(false);
            });

        this.colorAnim.AnimateColor(this.colorSettings.explodeColor, this.lifeTime);

        foreach (var node in this.bombCollision)
        {
            node.enabled = false;
        }

        this.areaCollider.enabled = true;
    }

    /// <summary>
    /// The tweens are stopped before scale and color are restored. Otherwise a running coroutine
    /// would overwrite the restored values on its next frame.
    /// </summary>
    public void ResetAction()
    {
        this.hasEffect = false;
        this.isExploded = false;

        this.SetStatus(true);
        this.areadyHitted.Clear();
        this.scaleAnim.ClearAnimation();
        this.colorAnim.ClearAnimation();

        this.scaleAnim.gameObject.transform.localScale = this.log.scale;
        this.colorSettings.targetRenderer.color = this.log.color;
        if (selfRigidbody != null)
        {
            this.selfRigidbody.isKinematic = this.isKinematicLog;
        }
        this.areaCollider.enabled = false;

        foreach (var node in this.bombCollision)
        {
            node.enabled = true;
        }
    }

    /// <summary>
    /// Shows or hides the colliders and renderers on the scaled object. If an
    /// AnchoredJointLineRenderer is present, it is reset when shown and cut when hidden.
    /// </summary>
    public void SetStatus(bool isActive)
    {
        GameObject _child = this.scaleAnim.gameObject;
        Collider2D[] _colliders = ExtendUtil.GetComponentList<Collider2D>(_child);
        SpriteRenderer[] _renderers = ExtendUtil.GetComponentList<SpriteRenderer>(_child);

        foreach (Collider2D _node in _colliders)
        {
            _node.enabled = isActive;
        }

        foreach (SpriteRenderer _node in _renderers)
        {
            _node.enabled = isActive;
        }

        AnchoredJointLineRenderer _line = this.gameObject.GetComponent<AnchoredJointLineRenderer>();
        if (_line != null)
        {
            if (isActive)
            {
                _line.Reset();
            }
            else
            {
                _line.Cut();
            }
        }
    }

    private void SetExplosionColliderEvent(EventTarget colliderEvent)
    {
        colliderEvent.AddOnHitAction(
            (Collider2D collider) =>
            {
                Rigidbody2D _body = ExtendUtil.GetRigidbody(collider.gameObject);
                if (!this.IsTarget(_body) || !this.HasEffect) return;

                // The direction is a unit vector scaled by power and mass. The acceleration is
                // therefore power in that direction whatever the mass: power 500 on a mass 2 body
                // gives a force of magnitude 1000.
                Vector2 _vector = CalcVector(_body.gameObject) * power * _body.mass;

                _body.AddForce(_vector);

                this.areadyHitted.Add(_body.gameObject.GetInstanceID());
            });
    }

    /// <summary>
    /// Rejects null bodies and bodies already pushed. It also rejects any body whose own object or
    /// one of its direct children matches an ignored object or an ignored tag. Deeper descendants
    /// are not checked.
    /// </summary>
    private bool IsTarget(Rigidbody2D rigidbody)
    {
        if(rigidbody == null){
            return false;
        }

        GameObject _target = rigidbody.gameObject;

        if (this.areadyHitted.IndexOf(_target.GetInstanceID()) > -1) return false;

        foreach (GameObject _ignore in this.ignoreObjects)
        {
            if (_ignore.GetInstanceID() == _target.GetInstanceID())
            {
                return false;
            }
            for (int i = 0; i < _target.transform.childCount; i++)
            {
                GameObject _child = _target.transform.GetChild(i).gameObject;
                if (_ignore.GetInstanceID() == _child.GetInstanceID())
                {
                    return false;
                }
            }
        }

        foreach (string _ignore in this.ignoreTags)
        {
            if (_ignore.Equals(_target.tag))
            {
                return false;
            }
            for (int i = 0; i < _target.transform.childCount; i++)
            {
                GameObject _child = _target.transform.GetChild(i).gameObject;
                if (_ignore.Equals(_child.tag))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Unit direction from the blast center, which is centerOffset's x and y when set, to the
    /// target. A target offset by (3, 4) gives (0.6, 0.8). When the two points coincide, Atan2
    /// gives 0 and the result is (1, 0).
    /// </summary>
    private Vector2 CalcVector(GameObject obj)
    {
        Vector2 _selfVector = this.gameObject.transform.position;
        if (this.centerOffset != null)
        {
            _selfVector.x = this.centerOffset.gameObject.transform.position.x;
            _selfVector.y = this.centerOffset.gameObject.transform.position.y;
        }
        Vector2 _targetVector = obj.transform.position;
        float _radian = Mathf.Atan2(_targetVector.y - _selfVector.y, _targetVector.x - _selfVector.x);
        return new Vector2(Mathf.Cos(_radian), Mathf.Sin(_radian));
    }

    /// <summary>
    /// Used outside the game. When no target renderer is assigned, it defaults to this object's
    /// SpriteRenderer, with an explode color of the same RGB and alpha 0, so the blast fades it to
    /// transparent.
    /// </summary>
    private void SetDefaulrColorSetting(){
        SpriteRenderer renderer = this.gameObject.GetComponent<SpriteRenderer>();
        if (this.colorSettings == null)
        {
            this.colorSettings = new ExplodeColorSettings();
        }
        if (renderer != null && this.colorSettings.targetRenderer == null)
        {
            this.colorSettings.targetRenderer = renderer;
            this.colorSettings.explodeColor =
                new Color(renderer.color.r, renderer.color.g, renderer.color.b, 0);
        }
    }
}
