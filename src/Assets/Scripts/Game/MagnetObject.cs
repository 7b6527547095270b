/*
 * Pushes or pulls other MagnetObjects that enter this magnet's range collider. An EventTarget on
 * the range collider's object reports enter and exit hits, which add or remove targets in
 * withinMagnet. On entry, each target's gravity scale, fixed-angle flag and hasMagneticFource are
 * saved in logs under its instance ID, and its connect count goes up. On every update from that
 * EventTarget, ActMagnet overwrites each target's properties with targetProperty and applies a
 * force to it, with a reaction force on this magnet. The saved values are written back when a
 * target leaves or the main quest resets, and none of this runs unless Start finds both colliders.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MagnetObject : MonoBehaviour
{
    public enum Pole
    {
        SouthPole,
        NorthPole,
        Iron
    }

    /// <summary>
    /// Snapshot of a magnet's rigidbody gravityScale, its fixedAngle and its hasMagneticFource
    /// flag. The constructor reads them from the magnet's rigidbody, so that rigidbody must exist;
    /// Reflect writes them back.
    /// </summary>
    [Serializable]
    public class ManagedProperty
    {
        public float gravityScale;
        public bool fixedAngle;
        public bool hasMagneticFource;

        public ManagedProperty(MagnetObject magnet)
        {
            Rigidbody2D rigidbody = magnet.gameObject.GetRigidbody();
            this.gravityScale = rigidbody.gravityScale;
            this.fixedAngle = rigidbody.fixedAngle;
            this.hasMagneticFource = magnet.hasMagneticFource;
        }

        public void Reflect(MagnetObject magnet)
        {
            Rigidbody2D rigidbody = magnet.gameObject.GetRigidbody();
            rigidbody.gravityScale = this.gravityScale;
            rigidbody.fixedAngle = this.fixedAngle;
            magnet.hasMagneticFource = this.hasMagneticFource;
        }
    }

    public Pole pole;
    public float strength = 9.81f;
    public int connectMax = 999;
    public bool hasMagneticFource;
    public ManagedProperty targetProperty;

    public CircleCollider2D shapeCollider;
    public CircleCollider2D rangeCollider;
    public string[] ignoreTags;

    /// <summary>
    /// Counts how many magnets currently hold this one in their withinMagnet list; IsConnect is
    /// true whenever it is nonzero.
    /// </summary>
    private int connectCount;
    private EventTarget eventTarget;

    /// <summary>
    /// withinMagnet and logs are kept in step: each listed magnet has exactly one log, stored under
    /// its GameObject instance ID.
    /// </summary>
    private List<MagnetObject> withinMagnet;
    private Dictionary<int, ManagedProperty> logs;
    /// <summary>
    /// Value of hasMagneticFource captured at Start and restored by ResetAction.
    /// </summary>
    private bool hasMagneticFourceLog;

    public bool IsConnect {
        get {
            return connectCount != 0;
        }
    }

    private void Start()
    {
        // When a collider is missing, Start stops here, so the collections stay unset and no hit
        // or update handlers are registered.
        if (!CanStartUp())
        {
            Debug.LogWarning("Failed to start up magnet.");
            return;
        }

        withinMagnet = new List<MagnetObject>();
        logs = new Dictionary<int, ManagedProperty>();
        hasMagneticFourceLog = this.hasMagneticFource;
        eventTarget = rangeCollider.gameObject.GetComponent<EventTarget>();
        if (eventTarget == null)
        {
            eventTarget = rangeCollider.gameObject.AddComponent<EventTarget>();
        }

        this.InitColliderEvent(eventTarget);
        eventTarget.AddOnUpdateDelegate(this.OnEnterFrame);

        GameObject mainQuestion = GameObject.FindGameObjectWithTag("quest_main");
        QuestionBase questionComponent = mainQuestion.GetComponent<QuestionBase>();
        if (questionComponent != null)
        {
            // Lets a puzzle reset restore this magnet and everything it was holding.
            questionComponent.RegisterResetDelegate(ResetAction);
        }
    }

    public void Connect() {
        this.connectCount ++;
    }

    public void Disconnect() {
        this.connectCount --;
    }

    public void ResetAction()
    {
        this.hasMagneticFource = hasMagneticFourceLog;

        this.connectCount = 0;
        // Writes each held target's saved properties back before both collections are emptied.
        foreach (var current in this.withinMagnet) this.logs[current.gameObject.GetInstanceID()].Reflect(current);
        this.withinMagnet.Clear();
        this.logs.Clear();
    }

    private bool CanStartUp() {
        // Returns true only when both shapeCollider and rangeCollider are assigned.
        bool[] conditions = { this.shapeCollider != null, this.rangeCollider != null };

        int count = 0;
        foreach (var current in conditions)
        {
            if (current) count++;
        }
        return count == conditions.Length;
    }

    private void InitColliderEvent(EventTarget ev) {
        ev.AddOnHitAction(delegate(Collider2D collider) {
            MagnetObject target = GetMagnetObject(collider);
            // Entries are ignored when the collider has no MagnetObject, carries an ignored tag,
            // or this magnet is switched off. connectMax caps how many targets are held, so with
            // connectMax 1 and one target already held, newcomers are skipped until that target
            // leaves.
            if (target == null || !hasMagneticFource)
                return;
            if (withinMagnet.Count >= this.connectMax) return ;
            AddToQueue(target);
        }, delegate(Collider2D collider) {
            // Exit does not check hasMagneticFource, so targets that are already held still get
            // their saved properties back.
            MagnetObject target = GetMagnetObject(collider);
            if (target == null)
                return;
            RemoveFromQueue(target);
        });
    }

    private MagnetObject GetMagnetObject(Collider2D collider) {
        GameObject gameObject = collider.gameObject;
        foreach (string tag in this.ignoreTags) {
            if (gameObject.tag.Equals(tag)) {
                return null;
            }
        }

        return gameObject.GetComponent<MagnetObject>();
    }

    private void AddToQueue(MagnetObject magnet) {
        Rigidbody2D rigidbody = magnet.gameObject.GetRigidbody();
        // Skips duplicates, so logs.Add never meets an existing key, and skips objects that have
        // no rigidbody.
        if (this.withinMagnet.IndexOf(magnet) == -1 && rigidbody != null) {
            this.withinMagnet.Add(magnet);

            ManagedProperty log = new ManagedProperty(magnet);
            this.logs.Add(magnet.gameObject.GetInstanceID(), log);

            magnet.Connect();
        }
    }

    private void RemoveFromQueue(MagnetObject magnet) {
        if (this.withinMagnet.IndexOf(magnet) > -1) {
            this.withinMagnet.Remove(magnet);
            int id = magnet.gameObject.GetInstanceID();
            ManagedProperty log = this.logs[id];
            log.Reflect(magnet);
            this.logs.Remove(id);

            magnet.Disconnect();
        }
    }

    private void OnEnterFrame(int frameCount) {
        foreach (var current in this.withinMagnet) {
            this.ActMagnet(current);
        }
    }

    private void ActMagnet(MagnetObject magnet) {
        Rigidbody2D rigidbody = magnet.gameObject.GetRigidbody();
        Vector2 coords = Vector2.zero;

        Vector2 origin = (Vector2)this.gameObject.transform.position;
        Vector2 target = (Vector2)magnet.gameObject.transform.position;

        // With opposite poles or an Iron target, the direction points from the target toward this
        // magnet, which attracts. With matching poles the direction is reversed, which repels.
        if (magnet.pole != this.pole || magnet.pole == Pole.Iron) {
            coords = CalcVector(origin, target);
        } else {
            coords = CalcVector(target, origin);
        }

        // Applied every frame while the target is held. The values that were saved on entry come
        // back when the target exits.
        this.targetProperty.Reflect(magnet);

        //if not collide
        if (Vector2.Distance(origin, target) >= this.shapeCollider.radius) {
            float power = CalcPower(origin, target);

            rigidbody.AddForce(coords * power);

            Rigidbody2D reactionRigidbody = this.gameObject.GetRigidbody();
            // This magnet gets 80% of the opposite force, and its spin is halved on every frame
            // that force applies.
            reactionRigidbody.AddForce(coords * -power * 0.8f);
            reactionRigidbody.angularVelocity *= 0.5f;
        }
    }

    private float CalcPower(Vector2 p0, Vector2 p1) {
        float distance = Vector2.Distance(p0, p1);
        float shapeSize = shapeCollider.radius;
        float rangeSize = rangeCollider.radius;

        // The distance is divided by the gap between the two radii, capped at 1, and halved when
        // it is at or below 0.4. For example, with a shape radius of 0.5, a range radius of 2.5
        // and a distance of 1, the ratio is 0.5, giving 9.81 × 0.5 = 4.905. A distance of 0.7
        // gives 0.35, which halves to 0.175 and yields about 1.717.
        float strength = distance / (rangeSize - shapeSize);
        strength = Mathf.Min(1, strength);

        if (strength <= 0.4f) {
            strength /= 2;
        }

        return this.strength * strength;
    }

    private Vector2 CalcVector(Vector2 origin, Vector2 coords) {
        // Gives the unit vector from coords toward origin. When the two points are equal,
        // Atan2(0,0) is 0 and the result is (1,0).
        float angle = Mathf.Atan2(origin.y - coords.y, origin.x - coords.x);
        return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
    }
}
