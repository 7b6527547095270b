/*
 * Every frame, copies the centerOfMass object's local position into this object's Rigidbody2D
 * center of mass, so moving that object moves the balance point.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class CenterOfMassSetter : MonoBehaviour
{
    public GameObject centerOfMass;

    private Rigidbody2D rigidbody2d;

    private void Awake()
    {
        this.rigidbody2d = this.gameObject.GetComponent<Rigidbody2D>();
    }

    private void Update()
    {
        this.rigidbody2d.centerOfMass = this.centerOfMass.transform.localPosition;
    }
}
