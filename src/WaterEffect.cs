/*
 * Plays a ripple particle effect where a fast enough rigidbody enters the water trigger, at most
 * once per body until it leaves or the quest resets. Idle particle systems are reused from a pool,
 * and new ones are cloned from particleBase under effectRoot. The first effect registers a quest
 * reset delegate that clears the hit list and toggles the active state of any still-playing
 * systems.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 波紋を出す処理（遺産）
/// </summary>
public class WaterEffect : MonoBehaviour {
	[SerializeField]
	private Transform effectRoot;

    [SerializeField]
    private GameObject particleBase;

    private List<ParticleSystem> particleList = new List<ParticleSystem>();

    private List<GameObject> hittedList = new List<GameObject>();

    private bool isRegistered;

    void OnTriggerEnter2D(Collider2D collider)
    {
        Rigidbody2D rigidbody = ExtendUtil.GetRigidbody(collider.gameObject);

        if (rigidbody == null)
            return;

        if (hittedList.Contains(rigidbody.gameObject))
            return;

        // The body is recorded before the speed test, so a slow body cannot ripple until it exits
        // and re-enters.
        hittedList.Add(rigidbody.gameObject);

        //速度が一定に満たない場合は終了
        if (Mathf.Min(10f, rigidbody.velocity.magnitude) / 10f < 0.35f)
            return;

        // Reached only at speed 3.5 or more: min(10, 3.5)/10 = 0.35 passes, while 3 gives 0.3 and
        // returns above.
        ParticleSystem system = this.GetParticle();

        // x follows the entering object, and y stays on particleBase's level.
        system.gameObject.transform.position = new Vector3(collider.gameObject.transform.position.x, particleBase.transform.position.y);
        system.gameObject.transform.eulerAngles = particleBase.gameObject.transform.eulerAngles;

        system.Play();

        QuestionBase _quest = Object.FindObjectOfType<QuestionBase>();

        // isRegistered keeps the delegate from being added once per splash.
        if (_quest != null && !isRegistered)
        {
            isRegistered = true;
            _quest.RegisterResetDelegate(
            delegate
            {
                hittedList.Clear();

                foreach (ParticleSystem _system in particleList)
                {
                    if (_system.isPlaying)
                    {
                        _system.gameObject.SetActive(false);
                        _system.gameObject.SetActive(true);
                    }
                }
            });
        }
    }

    void OnTriggerExit2D(Collider2D collider)
    {
        Rigidbody2D rigidbody = ExtendUtil.GetRigidbody(collider.gameObject);

        if (rigidbody == null)
            return;

        if (hittedList.Contains(rigidbody.gameObject))
            hittedList.Remove(rigidbody.gameObject);
    }
    
    private ParticleSystem GetParticle()
    {
        // Systems are reused in list order, so the first one that is not playing is returned
        // before any clone is made.
        foreach (ParticleSystem particle in particleList)
        {
            if (!particle.isPlaying)
                return particle;
        }

        GameObject obj = GameObject.Instantiate(particleBase);

        obj.transform.parent = effectRoot;

        ParticleSystem system = obj.GetComponent<ParticleSystem>();
        particleList.Add(system);

        return system;
    }
}
