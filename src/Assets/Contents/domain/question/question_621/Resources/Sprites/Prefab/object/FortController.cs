/*
 * Releases a fort built from rows named B1 to B14, one row at a time. Each child's Rigidbody2D is
 * switched from kinematic to dynamic, with interval seconds between rows.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class FortController : MonoBehaviour
{
    public float interval;

	// Use this for initialization
	void Awake ()
	{
        StartCoroutine("BuildRoutine");
	}
    private IEnumerator BuildRoutine()
    {
        int _count = 1;
        while (_count <= 14)
        {
            // GameObject.Find returns null for a missing or inactive row, so all fourteen rows
            // must exist and be active.
            GameObject _row = GameObject.Find("B" + _count);
            for (int i = 0; i < _row.transform.childCount; i++)
            {
                GameObject _child = _row.transform.GetChild(i).gameObject;
                Rigidbody2D _r = ExtendUtil.GetRigidbody(_child);
                if (_r != null)
                {
                    _r.isKinematic = false;
                }
            }
            _count++;
            yield return new WaitForSeconds(interval);
        }
    }
}
