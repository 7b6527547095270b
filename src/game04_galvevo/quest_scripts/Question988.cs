/*
 * Replaces the plain game clear with a two-second launch sequence. When the manager reports a
 * clear, the delegate holds the clear back and hands Robo to physics. It then shows the burst and
 * Mounten children, starts an Animator, hides the item's parent, disables the two cat colliders
 * and blocks input. An update delegate on Robo pushes it upward while burstOn is true. A coroutine
 * sets burstOn to false after two seconds. The update delegate treats that switch from true to
 * false as the end of the sequence and finishes the clear.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Question988 : QuestionBase
{

    /// <summary>
    /// Shared between the update delegate and the coroutine callback. The coroutine ends the upward
    /// push by setting it false.
    /// </summary>
    private bool burstOn;
    private const string COLLISION = "Question988_Collision";

	/// <summary>
	/// 判定要素を追加する
	/// </summary>
	protected override void Start()
	{
		base.Start();

        // QuestionJudgeManager
        QuestionJudgeManager _manager = gameObject.GetComponent<QuestionJudgeManager>();

        // OnGameClear
        _manager.RegisterOnGameClearDelegate(delegate()
        {
            // Holds the clear back until the burst ends, when GameClear is called explicitly.
            _manager.PreventGameClear();

            GameObject _robo = GameObject.Find("Robo");
            Rigidbody2D _rigidbody = _robo.GetComponent<Rigidbody2D>();
            _rigidbody.isKinematic = false;
            _robo.AddComponent<IgnoreDrawObject>();

            // Burst
            _robo.transform.FindChild("Burst0").gameObject.SetActive(true);
            _robo.transform.FindChild("Burst1").gameObject.SetActive(true);
            _robo.transform.FindChild("Mounten").gameObject.SetActive(true);
            GameObject.Find("parts_dalrolor_fujiQrobo_tondemina").GetComponent<Animator>().enabled = true;

            // QuestionItem
            GameObject _fuji = GameObject.FindGameObjectWithTag("check_target");
            _fuji.transform.parent.gameObject.SetActive(false);

            // Cat
            Collider2D _cat00 = GameObject.Find("parts_dalrolor_nagasimasuka_maneki1").GetComponent<Collider2D>();
            Collider2D _cat01 = GameObject.Find("parts_dalrolor_nagasimasuka_maneki2").GetComponent<Collider2D>();
            _cat00.enabled = false;
            _cat01.enabled = false;

            // Control
            burstOn = true;
            // Remembers the burstOn value from the previous update, so the closing branch can find
            // the single update where it changed.
            bool _log = burstOn;
            SetIsReceiveInput(false);

            // Main
            EventTarget e = _robo.AddComponent<EventTarget>();
            e.AddOnUpdateDelegate(delegate(int count)
            {
                // Each update while burstOn is true adds an upward force of (0, 600) to Robo.
                if (burstOn)
                {
                    _rigidbody.AddForce(new Vector2(0, 600));
                }
                else if (_log && !burstOn)
                {
                    // Runs only once. On the first update after burstOn becomes false, _log is
                    // still true; _log then becomes false, and later updates do nothing.
                    _cat00.enabled = true;
                    _cat01.enabled = true;

                    // Collect particles
                    List<ParticleSystem> _particles = new List<ParticleSystem>();
                    _particles.AddRange(_robo.transform.FindChild("Burst0").gameObject.GetComponentsInChildren<ParticleSystem>());
                    _particles.AddRange(_robo.transform.FindChild("Burst1").gameObject.GetComponentsInChildren<ParticleSystem>());

                    // emission False
                    foreach (ParticleSystem s in _particles)
                    {
                        // Turning off emission stops new particles from spawning in every particle
                        // system under the two burst children.
                        s.enableEmission = false;
                    }

                    // Input comes back before GameClear, ending the block set when the clear
                    // began.
                    SetIsReceiveInput(true);
                    _manager.GameClear();
                }
                _log = burstOn;
            });

            // After two seconds this ends the push and lets the update delegate run its closing
            // branch.
            StartCoroutine(WaitTime(2, delegate()
            {
                burstOn = false;
            }));
        });
    }

    /// <summary>
    /// Waits the given number of seconds and then calls the callback. It only works when run
    /// through StartCoroutine.
    /// </summary>
    private IEnumerator WaitTime(float time, Action func)
    {
        yield return new WaitForSeconds(time);
        func();
    }

	protected override void Update()
	{
		base.Update();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion();
	}
}
