/*
 * Each frame, every newly seen draw_root object that has a Rigidbody2D is made to ignore
 * collisions with this object through ExtendUtil.IgnoreChildlenCollisions.
 */
using UnityEngine;
using System.Collections.Generic;

public class IgnoreDrawObject : MonoBehaviour {
    List<int> mList;
    public IgnoreDrawObject()
    {
        mList = new List<int>();
    }
    // Update is called once per frame
    void Update ()
    {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag("draw_root");
        for (int i = 0;  i < gameObjects.Length; i++ )
        {
            int id = gameObjects[i].GetInstanceID();
            // Roots are recorded by instance ID only once they have a Rigidbody2D, so roots
            // without one are checked again every frame.
            if ((mList.IndexOf(id) == -1) && (gameObjects[i].GetComponent<Rigidbody2D> () != null ))
            {
                mList.Add(id);
                ExtendUtil.IgnoreChildlenCollisions(gameObjects[i], this.gameObject);
            }
        }
    }
}
