/*
 * Spawns monster flower prefabs under the quest_main object and destroys the spawned ones on
 * Reset. The scene's factory is found lazily and cached in a static field, so Create and Reset
 * work as static calls. Each spawned flower gets its own hit list. Its hit action captures the
 * list, and a reset delegate registered with the quest clears it, so each drawn object is pushed
 * once per round.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterFlowerFactory : MonoBehaviour {
    static MonsterFlowerFactory mInstance;

	public GameObject[] prefabs;

    private List<GameObject> mObjectList;
    public MonsterFlowerFactory()
    {
        mObjectList = new List<GameObject>();
    }

    static MonsterFlowerFactory Instance
	{
		get
		{
			// The lookup runs only while the cache is empty: on the first call, or after the
			// cached factory has been destroyed.
			if(mInstance == null)
			{
				mInstance = GameObject.FindObjectOfType<MonsterFlowerFactory>();
			}
			return mInstance;
		}
	}

	public static GameObject Create(int pIndex)
	{
		// pIndex must be a valid index into prefabs, otherwise the indexer throws.
		GameObject _obj = GameObject.Instantiate(Instance.prefabs[pIndex]);

        Instance.mObjectList.Add(_obj);

		_obj.transform.parent = GameObject.FindGameObjectWithTag("quest_main").transform;
		
		EventTarget _event = _obj.GetComponentList<Collider2D>()[0].gameObject.AddComponent<EventTarget>();

        List<int> _list = new List<int>();
        
		_event.AddOnHitAction((Collision2D pCollision)=>
		{
            int id = pCollision.gameObject.GetInstanceID();

            Debug.Log(_list.IndexOf(id));

            if (_list.IndexOf(id) > -1)
                return;

            _list.Add(id);

            // Only collisions made while the spawned object's first Animator is in a state without
            // the state_idle tag push the object.
            AnimatorStateInfo animatorState = _obj.GetComponentList<Animator>()[0].GetCurrentAnimatorStateInfo(0);

            bool _state = !animatorState.IsTag("state_idle");

            GameObject obj = pCollision.gameObject;

            if (obj.tag.Equals("draw_root"))
            {
                if (_state)
                {
                    Rigidbody2D rigidbody = obj.GetComponent<Rigidbody2D>();

                    if (rigidbody != null)
                    {
                        // Scaling the force by mass gives each pushed body the same upward
                        // acceleration.
                        rigidbody.AddForce(new Vector2(0f, 500 * rigidbody.mass));
                    }

                    ExtendUtil.IgnoreChildlenCollisions(_obj, obj);
                }
            }
		});

        QuestionBase _quest = GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>();

        if (_quest != null)
        {
            _quest.RegisterResetDelegate(
            delegate
            {
                _list.Clear();
            });
        }

        return _obj;
	}

    public static void Reset()
    {
        for(int i = 0; i < Instance.mObjectList.Count; ++i)
        {
            GameObject.Destroy(Instance.mObjectList[i]);
        }
    }
}
