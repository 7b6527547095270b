/*
 * Sets the body's gravity scale to 0.5 on enable, then pushes it upward each physics step with
 * force mass × power unless isKinematic.
 */
using UnityEngine;

public class BalloonObject : MonoBehaviour
{
    public int power = 15;
    public bool isKinematic = true;
    private Rigidbody2D mBody;

    private void OnEnable()
    {
        mBody = ExtendUtil.GetRigidbody(this.gameObject);
        mBody.gravityScale = 0.5f;
    }

    private void FixedUpdate()
    {
        if (isKinematic) return;

        mBody.AddForce(new Vector2(0, mBody.mass * power));
    }
}
