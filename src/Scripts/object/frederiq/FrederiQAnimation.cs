/*
 * Plays a sequence of phases, each introduced by a pre-phase, behind a fade sprite that covers
 * every switch. Play attaches AnimationNode components and starts Appear, which recurses through
 * callbacks: fade in, swap objects, fade out, hold the pre-phase, swap to the phase, hold, then
 * repeat. After the last phase, pCallback0 runs while the screen is covered and pCallback1 runs
 * once it has faded out.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class FrederiQAnimation : MonoBehaviour
{
    public GameObject fade;

    public GameObject background;

    public GameObject[] phasePre;

    public GameObject[] phase;

    public float showTime;

    private int mIndex;

    private AnimationNode mFadeAnim;

	public FrederiQAnimation ()
    {

    }

    public void Play(System.Action pCallback0, System.Action pCallback1)
    {
        // -1 means nothing has been shown yet, so the first Appear opens the background and
        // phasePre[0]. phasePre needs at least as many entries as phase.
        mIndex = -1;

        List<GameObject> objs = new List<GameObject>(phase);

        objs.AddRange(phasePre);

        for (int i = 0; i < objs.Count; ++i)
        {
            objs[i].AddComponent<AnimationNode>();
        }

        mFadeAnim = fade.AddComponent<AnimationNode>();

        Appear(pCallback0, pCallback1);
    }

    private void Appear(System.Action pCallback0, System.Action pCallback1)
    {
        fade.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
        mFadeAnim.AnimateColor(Color.white, 0.2f,
        delegate
        {
            if(mIndex == phase.Length - 1)
            {
                phase[mIndex].SetActive(false);

                background.SetActive(false);
                
                pCallback0();

                mFadeAnim.AnimateColor(new Color(1f, 1f, 1f, 0f), 0.2f, () =>{ pCallback1(); });
            }
            else
            {
                if (mIndex == -1)
                {
                    background.SetActive(true);
                    phasePre[0].SetActive(true);
                }
                else
                {
                    phase[mIndex].SetActive(false);
                    phasePre[mIndex + 1].SetActive(true);
                }

                mIndex++;

                mFadeAnim.AnimateColor(new Color(1f, 1f, 1f, 0f), 0.2f, 
                delegate 
                {
                    // The two AnimatePosition calls split showTime 30/70: with showTime 2, the
                    // pre-phase holds about 0.6 seconds and the phase about 1.4.
                    mFadeAnim.AnimatePosition(Vector2.zero, showTime * 0.3f,
                    delegate
                    {
                        phasePre[mIndex].SetActive(false);
                        phase[mIndex].SetActive(true);

                        mFadeAnim.AnimatePosition(Vector2.zero, showTime * 0.7f, () => { Appear(pCallback0, pCallback1); });
                    });
                });
            }
        }
        );
    }
}
