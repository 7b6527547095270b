/*
 * Locks tagged objects in place, shown in yellow, until a draw_root object hits them. A few
 * Updates later the rigidbody is released and the sprite returns to its original color. The reset
 * action re-arms this trigger.
 */
using UnityEngine;

public class StandStillObject : LockedObject
{
    public Color moveColor;
    private bool released;
    private int counter = -1;

    public static StandStillObject[] InitAll(string pTag)
    {
        GameObject[] _objects = GameObject.FindGameObjectsWithTag(pTag);
        StandStillObject[] _standStills = new StandStillObject[_objects.Length];
        for (int i = 0; i < _objects.Length; i++)
        {
            // The color must be read before AddComponent, because Awake runs inside that call and
            // turns the sprite yellow.
            Color _initColor = _objects[i].GetComponent<SpriteRenderer>().color;
            StandStillObject _installer = _objects[i].AddComponent<StandStillObject>();
            _installer.moveColor = _initColor;
            _standStills[i] = _installer;
        }
        return _standStills;
    }

    public override void ReleaseRigidbody()
    {
        if (IsKinematic == true)
        {
            SetColor(moveColor);
        }
        base.ReleaseRigidbody();
    }
    public override void LockRigidbody()
    {
        if (IsKinematic == false)
        {
            SetColor(Color.yellow);
        }
        base.LockRigidbody();
    }
    void Awake()
    {
        SetColor(Color.yellow);
    }

    protected override void Start()
    {
        if (ExtendUtil.IsInGame() == false)
        {
            return;
        }
        base.Start();
        SetColor(Color.yellow);
    }

    void OnCollisionEnter2D(Collision2D pCollision)
    {
		if (pCollision.gameObject.tag.Equals("draw_root") && released == false) {
			released = true;
            // Counter 2 releases on the third Update: 2 to 1, 1 to 0, then 0 calls
            // ReleaseRigidbody and becomes -1.
            counter = 2;
		}
    }

    public override void OnResetAction()
    {
        released = false;
        counter = -1;
    }

    void Update()
    {
        if (counter != -1)
        {
            if (counter == 0)
            {
                ReleaseRigidbody();
            }
            counter--;
        }
    }

}
