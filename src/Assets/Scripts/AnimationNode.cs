/*
 * Tweens the transform's position, rotation and scale, or the color of the first SpriteRenderer or
 * TextMesh found, using coroutines on this component. Each public overload fills in missing
 * arguments and calls a four-argument form. Those forms start Vector3Animation or ColorAnimation
 * with a setter lambda that writes each interpolated value to the target property. ClearAnimation
 * stops every running tween at once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class AnimationNode : MonoBehaviour
{
    private SpriteRenderer sprite;
    private TextMesh textMesh;

    private Dictionary<int, IEnumerator> runCroutines;
    private int idCoutner;

    public AnimationNode(){
        runCroutines = new Dictionary<int, IEnumerator>();
    }

    /// <summary>
    /// Only the first SpriteRenderer and the first TextMesh found are kept. The color methods
    /// prefer the sprite and use the text mesh only when there is no sprite.
    /// </summary>
    private void Awake()
    {
        SpriteRenderer[] sprites = ExtendUtil.GetComponentList<SpriteRenderer>(this.gameObject);
        if (sprites.Length > 0)
        {
            this.sprite = sprites[0];
        }
        TextMesh[] textMeshes = ExtendUtil.GetComponentList<TextMesh>(this.gameObject);
        if (textMeshes.Length > 0)
        {
            this.textMesh = textMeshes[0];
        }
    }

    /// <summary>
    /// Stops every coroutine started on this component. An interrupted tween never runs its final
    /// snap or its callback.
    /// </summary>
    public void ClearAnimation()
    {
        this.StopAllCoroutines();
    }

    public void AnimatePosition(Vector3 pStart, Vector3 pEnd, float pTime, Action pCallBack)
    {
        this.StartCoroutine(Vector3Animation(pStart, pEnd, pTime, pCallBack,
           (Vector3 _value) =>
           {
               this.transform.position = _value;
           }));
    }

    public void AnimatePosition(Vector3 pEnd, float pTime, Action pCallBack)
    {
        this.AnimatePosition(this.transform.position, pEnd, pTime, pCallBack);
    }

    public void AnimatePosition(Vector3 pEnd, float pTime)
    {
        this.AnimatePosition(this.transform.position, pEnd, pTime, () => { });
    }

    /// <summary>
    /// Only the start angle is corrected, so a tween from a z of 350 is treated as starting at -10
    /// and turns 10 degrees toward 0, not 350.
    /// </summary>
    public void AnimateRotation(Vector3 pStart, Vector3 pEnd, float pTime, Action pCallBack)
    {
        pStart = CorrectRotation(pStart);
        this.StartCoroutine(Vector3Animation(pStart, pEnd, pTime, pCallBack,
            (Vector3 _value) =>
            {
                this.transform.localEulerAngles = _value;
            }));
    }

    public void AnimateRotation(Vector3 pEnd, float pTime, Action pCallBack)
    {
        this.AnimateRotation(this.transform.localEulerAngles, pEnd, pTime, pCallBack);
    }

    public void AnimateRotation(Vector3 pEnd, float pTime)
    {
        this.AnimateRotation(this.transform.localEulerAngles, pEnd, pTime, () => { });
    }

    public void AnimateScale(Vector3 pStart, Vector3 pEnd, float pTime, Action pCallBack)
    {
        this.StartCoroutine(Vector3Animation(pStart, pEnd, pTime, pCallBack,
            (Vector3 _value) =>
            {
                this.transform.localScale = _value;
            }));
    }
    public void AnimateScale(Vector3 pEnd, float pTime, Action pCallBack)
    {
        this.AnimateScale(this.transform.localScale, pEnd, pTime, pCallBack);
    }

    public void AnimateScale(Vector3 pEnd, float pTime)
    {
        this.AnimateScale(this.transform.localScale, pEnd, pTime, () => { });
    }

    /// <summary>
    /// Keeps the current RGB and tweens only alpha. If neither a sprite nor a text mesh was found,
    /// nothing starts and pCallBack is never called.
    /// </summary>
    public void Fade(float pAlpha, float pTime, Action pCallBack)
    {
        if (this.sprite != null)
        {
            Color origin = this.sprite.color;
            this.AnimateColor(new Color(origin.r, origin.g, origin.b, pAlpha), pTime, pCallBack);
        }
        else if (this.textMesh != null)
        {
            Color origin = this.textMesh.color;
            this.AnimateColor(new Color(origin.r, origin.g, origin.b, pAlpha), pTime, pCallBack);
        }
    }

    public void FadeIn(float pTime, Action pCallBack)
    {
        this.Fade(1, pTime, pCallBack);
    }

    public void FadeIn(float pTime)
    {
        this.Fade(1, pTime, () => { });
    }

    public void FadeOut(float pTime, Action pCallBack)
    {
        this.Fade(0, pTime, pCallBack);
    }

    public void FadeOut(float pTime)
    {
        this.Fade(0, pTime, () => { });
    }

    public void AnimateColor(Color pStart, Color pEnd, float pTime, Action pCallBack)
    {
        this.StartCoroutine(ColorAnimation(pStart, pEnd, pTime, pCallBack,
            (Color _value) =>
            {
                if (this.sprite != null)
                {
                    this.sprite.color = _value;
                }
                else if (this.textMesh != null)
                {
                    this.textMesh.color = _value;
                }
            }));
    }

    public void AnimateColor(Color pEnd, float pTime, Action pCallBack)
    {
        if (this.sprite != null)
        {
            this.AnimateColor(this.sprite.color, pEnd, pTime, pCallBack);
        }
        else if (this.textMesh != null)
        {
            this.AnimateColor(this.textMesh.color, pEnd, pTime, pCallBack);
        }
    }

    public void AnimateColor(Color pEnd, float pTime)
    {
        if (this.sprite != null)
        {
            this.AnimateColor(this.sprite.color, pEnd, pTime, () => { });
        }
        else if (this.textMesh != null)
        {
            this.AnimateColor(this.textMesh.color, pEnd, pTime, () => { });
        }
    }

    /// <summary>
    /// Each frame adds Time.deltaTime and lerps with t = elapsed / pTime, which Lerp clamps to 1.
    /// With pTime 1 and frames of 0.4, t goes 0.4, 0.8, then 1.2 clamped to 1, so the loop runs
    /// three frames. After the loop the value snaps to pEnd and pCallBack runs. When pTime is 0 the
    /// loop is skipped, so the end value is applied at once.
    /// </summary>
    public IEnumerator Vector3Animation(Vector3 pStart, Vector3 pEnd, float pTime, Action pCallBack, Action<Vector3> pUpdate)
    {
        float _timeCounter = 0;
        while (_timeCounter < pTime)
        {
            _timeCounter += Time.deltaTime;

            Vector3 _result = Vector3.Lerp(pStart, pEnd, _timeCounter / pTime);
            pUpdate(_result);
            yield return 0;
        }

        pUpdate(pEnd);
        pCallBack();
    }

    /// <summary>
    /// Same timing as Vector3Animation, applied to Color through Color.Lerp. The final
    /// pUpdate(pEnd) makes sure the exact target color is set.
    /// </summary>
    public IEnumerator ColorAnimation(Color pStart, Color pEnd, float pTime, Action pCallBack, Action<Color> pUpdate)
    {
        float _timeCounter = 0;
        while (_timeCounter < pTime)
        {
            _timeCounter += Time.deltaTime;

            Color _result = Color.Lerp(pStart, pEnd, _timeCounter / pTime);
            pUpdate(_result);
            yield return 0;
        }

        pUpdate(pEnd);
        pCallBack();
    }

    /// <summary>
    /// Returns the id the coroutine was stored under, which is the counter value before the
    /// increment. The first call returns 0, the next returns 1, so keys never repeat.
    /// </summary>
    private int RegisterAnimationCoroutine(IEnumerator pCoroutine)
    {
        this.runCroutines.Add(this.idCoutner, pCoroutine);
        this.idCoutner++;

        return this.idCoutner - 1;
    }

    /// <summary>
    /// Maps a z angle above 180 into the range -180..180, for example 270 becomes -90, so a lerp
    /// toward small angles takes the short way round.
    /// </summary>
    private Vector3 CorrectRotation(Vector3 pRotation)
    {
        if (pRotation.z > 180)
        {
            pRotation.z = pRotation.z - 360;
        }
        return pRotation;
    }
}
