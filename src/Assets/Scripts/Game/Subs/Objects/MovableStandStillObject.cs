/*
 * Keeps a body locked until something first collides with it, then releases it a few frames later;
 * reset clears that state.
 */
using UnityEngine;

public class MovableStandStillObject : LockedObject
{
    private bool released;
    private int counter = -1;

    /// <summary>
    /// Adds this component to every object with the tag and returns them in find order.
    /// </summary>
    public static MovableStandStillObject[] InitAll(string pTag) {
        GameObject[] gameObjects = GameObject.FindGameObjectsWithTag(pTag);
        MovableStandStillObject[] stillObjects = new MovableStandStillObject[gameObjects.Length];
        for (int i = 0; i < gameObjects.Length; ++i) {
            var stillObject = gameObjects[i].AddComponent<MovableStandStillObject>();
            stillObjects[i] = stillObject;
        }

        return stillObjects;
    }

    private void OnCollisionEnter2D(Collision2D pCollision) {
        if(!released) {
            released = true;
            counter = 2;
        }
    }

    public override void OnResetAction()
    {
        this.released = false;
        this.counter = -1;
    }

    /// <summary>
    /// The counter of 2 set by the collision counts down 2, 1, 0; at 0 the body is released and the
    /// counter drops to -1, so release happens on the third Update.
    /// </summary>
    private void Update()
    {
        if(counter != -1) {
          if (counter == 0) {
            ReleaseRigidbody();
          } 
          counter -- ;
        }
    }
}
