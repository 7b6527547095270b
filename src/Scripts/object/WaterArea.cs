/*
 * Overrides the drag, angular drag and gravity scale of rigidbodies while they are inside this
 * trigger, then restores them on exit. On entry the body's own values are saved into a
 * ControlledProperties keyed by its object's instance ID, and the configured properties are
 * written to it. On exit the saved copy is written back and both records are dropped.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class WaterArea : MonoBehaviour
{
    public ControlledProperties properties;

    private Dictionary<int, ControlledProperties> logs;

    private List<Rigidbody2D> queue;
    public WaterArea()
    {

    }

    void Awake()
    {
        queue = new List<Rigidbody2D>();
        logs = new Dictionary<int, ControlledProperties>();
    }

    void OnTriggerEnter2D(Collider2D collider)
    {
        Rigidbody2D target = ExtendUtil.GetRigidbody(collider.gameObject);

        int id = target.gameObject.GetInstanceID();

        // A body already tracked is skipped, so a second collider on it cannot overwrite the saved
        // original values.
        if (queue.IndexOf(target) > -1)
            return;

        ControlledProperties log = new ControlledProperties();
        log.Import(target);

        properties.Export(target);

        queue.Add(target);
        logs.Add(id, log);
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        Rigidbody2D target = ExtendUtil.GetRigidbody(collider.gameObject);

        int id = target.gameObject.GetInstanceID();

        // Only bodies recorded on entry are restored.
        if (queue.IndexOf(target) == -1)
            return;

        ControlledProperties log = logs[id];

        log.Export(target);

        queue.Remove(target);
        logs.Remove(id);
    }

    [Serializable]
    public class ControlledProperties
    {
        public float drag;
        public float anglerDrag;
        public float gravityScale;

        public void Export(Rigidbody2D target)
        {
            target.drag = this.drag;
            target.angularDrag = this.anglerDrag;
            target.gravityScale = this.gravityScale;
        }

        public void Import(Rigidbody2D target)
        {
            this.drag = target.drag;
            this.anglerDrag = target.angularDrag;
            this.gravityScale = target.gravityScale;
        }
    }
}
