/*
 * Caps the speed of the parent's Rigidbody2D at limit in FixedUpdate and keeps its direction. A
 * limit of zero or less means no cap.
 */
using UnityEngine;

public class SpeedLimitter : MonoBehaviour
{
    public float limit;
    private Rigidbody2D mRigidbody;

    // Use this for initialization
    void Awake()
    {
        if (limit <= 0) {
            limit = float.PositiveInfinity;
        }
        mRigidbody = transform.gameObject.transform.parent.GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        float _speed = mRigidbody.velocity.magnitude;
        if (_speed > limit) {
            Debug.Log("[SpeedLimitter # Update] Over speed ... --> " + _speed);
            // For example, velocity (6,8) with limit 5 becomes (0.6,0.8) times 5, which is (3,4).
            Vector2 _velocity = mRigidbody.velocity.normalized;
            _velocity.x *= limit;
            _velocity.y *= limit;
            mRigidbody.velocity = _velocity;
        }
    }
}
