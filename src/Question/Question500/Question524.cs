/*
 * Sets zero gravity, then makes each "clear_target" sail a judge element whose clear is delayed
 * until a fire effect on its parent ship finishes. On a hit, the ship's "FireEffect" child plays,
 * and when it ends the sail is hidden and its collider disabled before IsClear is set. A reset
 * stops the effect and restores every sail.
 */
using UnityEngine;
using GravityType = GravityManagerScript.Gravity;

/// <summary>
/// 帆に衝突させて帆に火事を起こしましょう
/// </summary>
public class Question524 : QuestionBase
{
    private const string COLLISION = "Question524_Collision";


    protected override void Start()
    {
        // Gravity is switched before base.Start, so the setup in the base class already runs under
        // zero gravity.
        SingletonScript<GravityManagerScript>.Instance.SetGravity(GravityType.ZERO_GRAVITY);
        base.Start();

        QuestionJudgeManager judgeManager = QuestionJudgeManager.Create();

        var clearArray = GameObject.FindGameObjectsWithTag("clear_target");
        
        GameObject[] ships = new GameObject[clearArray.Length];
        for (int i = 0; i < clearArray.Length; i++)
        {
            GameObject _sail = clearArray[i];
            GameObject _ship = _sail.transform.parent.gameObject;
            ships[i] = _ship;
            QuestionElement _element = QuestionElement.Create(clearArray[i], EventTarget.TRIGGER_ENTER, false);

            _element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");

            _element.AddOnClearAction(pObject =>
            {
                // Judging is halted while the fire plays, and IsClear is set only in the
                // completion callback below, so a sail counts once it has burned away.
                _element.PreventClearJudge();
                GameObject _effectObject = _ship.transform.FindChild("FireEffect").gameObject;
                _effectObject.SetActive(true);
                _effectObject.GetComponent<FireEffect>().Play(5, () =>
                {
                    _effectObject.GetComponent<FireEffect>().Stop();
                    _effectObject.SetActive(false);

                    _sail.GetComponent<SpriteRenderer>().enabled = false;
                    _sail.GetComponent<Collider2D>().enabled = false;
                    _element.IsClear = true;
                });
            });

            RegisterResetDelegate(() =>
            {
                GameObject _effectObject = _ship.transform.FindChild("FireEffect").gameObject;
                _effectObject.GetComponent<FireEffect>().Stop();
                _effectObject.SetActive(false);

                _sail.GetComponent<SpriteRenderer>().enabled = true;
                _sail.GetComponent<Collider2D>().enabled = true;
            });
            judgeManager.AddElement(_element);
        }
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
