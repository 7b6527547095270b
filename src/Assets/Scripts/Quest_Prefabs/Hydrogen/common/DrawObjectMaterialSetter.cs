/*
 * Gives each sphere under a draw_root object the configured 2D physics material while that root
 * has no Rigidbody2D yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawObjectMaterialSetter : MonoBehaviour
{
    List<GameObject> spheres = new List<GameObject>(2000);
    public PhysicsMaterial2D material;

    void Update()
    {
        var roots = GameObject.FindGameObjectsWithTag("draw_root");
        foreach (var root in roots)
        {
            // Roots that already have a Rigidbody2D are skipped.
            if (root.GetComponent<Rigidbody2D>() != null) continue;

            var count = root.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                var sphere = root.transform.GetChild(i).gameObject;
                // spheres remembers every handled child so each one is set only once; the list is
                // never cleared.
                if (spheres.Contains(sphere)) continue;
                var collider = sphere.GetComponent<Collider2D>();
                collider.sharedMaterial = material;
                spheres.Add(sphere);
            }
        }
    }
}
