/*
 * When a draw_root body enters this trigger, its child objects go back to the pool as DRAW_OBJ and
 * the root is destroyed.
 */
using UnityEngine;

public class DrawObjectReleaseArea : MonoBehaviour
{
	void OnTriggerEnter2D (Collider2D collider)
    {
		Rigidbody2D r2D = ExtendUtil.GetRigidbody(collider.gameObject);
		if(r2D == null)  return;

		if(!r2D.gameObject.tag.Equals("draw_root")) return;
		
		Transform t = r2D.gameObject.transform;
        int count = t.childCount;
        // count is read before the loop, and each pass releases whatever is child 0 at that
        // moment.
        for (int i = 0; i < count; i++)
        {
            SingletonScript<ObjectPoolManagerScript>.Instance.ReleaseObject(ObjectPoolManagerScript.ObjKind.DRAW_OBJ, t.GetChild(0).gameObject);
        }
		Destroy(r2D.gameObject);
	}
}
