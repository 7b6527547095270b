/*
 * Holds this object's Rigidbody2D kinematic for time seconds after Start and then hands it to
 * physics. The QuestionBase reset delegates repeat that hold whenever they run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RigidbodyReleaseTimer : MonoBehaviour
{
    public float time = 0.1f;
  
    // Use this for initialization
    void Start()
    {

        StartCoroutine(Relase());

        GameObject _basis = GameObject.FindGameObjectWithTag("quest_main");
        QuestionBase _question = _basis.GetComponent<QuestionBase> ();
        if (_question != null) {
            _question.RegisterResetDelegate (ResetAction);
        }
    }

    private void ResetAction(){
        // Stopping first keeps a release still pending from an earlier hold from ending the new
        // hold early.
        StopAllCoroutines ();
        StartCoroutine (Relase ());
    }

    IEnumerator Relase()
    {
        ExtendUtil.GetRigidbody(gameObject).isKinematic = true;
        yield return new WaitForSeconds(time);
        ExtendUtil.GetRigidbody (gameObject).isKinematic = false;
    }
}
