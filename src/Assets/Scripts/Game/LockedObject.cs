/*
 * Keeps a body kinematic until ReleaseRigidbody is called, and puts it back at its starting pose,
 * kinematic again, when the main question resets.
 */
using UnityEngine;


public class LockedObject : MonoBehaviour {
    protected Rigidbody2D rigidBody;
    
    /// <summary>
    /// Mirrors the rigidbody's kinematic state; the guards skip writes when it already matches.
    /// </summary>
    public bool IsKinematic = true;

    public virtual void ReleaseRigidbody() {
        if (IsKinematic) {
            IsKinematic = false;
            rigidBody.isKinematic = false;
        }
    }

    public virtual void LockRigidbody() {
        if (!IsKinematic) {
            IsKinematic = true;
            rigidBody.isKinematic = true;
        }
    }

    public virtual void OnResetAction() {
        
    }

    /// <summary>
    /// Only in game: caches the rigidbody and records the pose used by the reset delegate, which
    /// calls OnResetAction last so subclasses can clear their own state.
    /// </summary>
    protected virtual void Start() {
        if (!ExtendUtil.IsInGame()) return ;

        this.rigidBody = gameObject.GetRigidbody();
        Vector3 position = transform.position;
        Vector3 rotation = transform.localEulerAngles;
        GameObject mainQuestion = GameObject.FindGameObjectWithTag("quest_main");
        mainQuestion.GetComponent<QuestionBase>().RegisterResetDelegate(delegate() {
            LockRigidbody();
            this.gameObject.transform.position = position;
            this.gameObject.transform.localEulerAngles = rotation;
            OnResetAction();
        });
    }

    protected void SetColor(Color pColor) {
        SpriteRenderer[] renderers = this.gameObject.GetComponentList<SpriteRenderer>();
        foreach (var rd in renderers) {
            rd.color = pColor;
        }
    }
}
