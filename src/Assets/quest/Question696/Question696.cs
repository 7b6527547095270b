/*
 * Reuses a QuestionJudgeManager and QuestionElement that are already attached in the scene. When
 * the area element clears, the first particle system of each check_area is played after 1.8
 * seconds. When the manager reaches game clear, the clear is held back. The check_target is then
 * hidden and input is blocked while the quest_item plays its Start animation. One second after
 * that animation ends, input returns and GameClear runs. Reset stops pending coroutines and the
 * particles.
 */
using UnityEngine;
using System.Collections;
using System;

public class Question696 : QuestionBase {

	const string COLLISION = "Question696_Collision";

	protected override void Start()
	{
		base.Start ();

        // GetComponent rather than Create means the manager must already sit on this object.
        var _manager = base.gameObject.GetComponent<QuestionJudgeManager>();

        var _areaElement = GameObject.FindGameObjectWithTag("clear_target").GetComponent<QuestionElement>();
        _areaElement.AddOnClearAction((GameObject pObject) =>
        {
            StartCoroutine(WaitTime(1.8f, () =>
            {
				var _areas = GameObject.FindGameObjectsWithTag("check_area");
                foreach( var _area in _areas)
                {
                    // Only the first ParticleSystem found under each area is used, so every
                    // check_area needs at least one.
                    var _parts = _area.GetComponentList<ParticleSystem>()[0];
                    _parts.gameObject.SetActive(true);
                    _parts.Play();
                }
            }));
            
        });

        _manager.RegisterOnGameClearDelegate( () =>
        {
            // Holding back the manager's clear lets the question finish only after the animation,
            // through this.GameClear below.
            _manager.PreventGameClear();
            var _check = GameObject.FindGameObjectWithTag("check_target");
            _check.GetComponent<Collider2D>().enabled = false;
            _check.GetComponent<SpriteRenderer>().enabled = false;

            var _anim = GameObject.FindGameObjectWithTag("quest_item").GetComponent<Animator>();
            var _animElement = GameObject.FindGameObjectWithTag("quest_item").GetComponent<AnimationEventListener>();
            // Input stays off from the start of the animation until the delayed callback turns it
            // back on.
            SetIsReceiveInput(false);
            _anim.SetTrigger("Start");
            _animElement.onAnimationEndAction += () =>
            {
                StartCoroutine(WaitTime(1f, () =>
                {
                    SetIsReceiveInput(true);
                    this.GameClear();
                }));
            };
        });

        RegisterResetDelegate(() =>
        {
            // Stopping the coroutines cancels any pending WaitTime, so neither particles nor the
            // delayed GameClear fire after a reset.
            StopAllCoroutines();
            var _areas = GameObject.FindGameObjectsWithTag("check_area");
            foreach (var _area in _areas)
            {
                var _parts = _area.GetComponentList<ParticleSystem>()[0];
                _parts.Stop();
                _parts.gameObject.SetActive(false);
            }
        });
	}

    /// <summary>
    /// Waits pTime seconds of scaled game time and then invokes pCallback. Because it runs as a
    /// coroutine on this component, StopAllCoroutines cancels it.
    /// </summary>
    IEnumerator WaitTime( float pTime , Action pCallback)
    {
        yield return new WaitForSeconds(pTime);
        pCallback();
    }

	protected override void Update () {
		base.Update ();
	}

	public override bool CheckClear()
	{
		return m_GameClear;
	}

	public override void ResetQuestion()
	{
		base.ResetQuestion ();
	}
}
