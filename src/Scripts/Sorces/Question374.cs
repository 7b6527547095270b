/*
 * Splits a block structure apart when a check_target body enters the clear_target trigger, and
 * lets the stage clear only after that. The clear action runs once. It stores the name of the hit
 * object and starts DeleteTetoris, which rearranges the bodies and then sets element.IsClear back
 * to true.
 */
using UnityEngine;
using System.Collections;

public class Question374 : QuestionBase
{
    // 실행시킬 스크립트
    const string COLLISION = "Question374_Collision";

    QuestionElement element;

    /// <summary>
    /// Name of the object that set off the clear. DeleteTetoris treats "top" specially and maps any
    /// other name to the "top" side.
    /// </summary>
    string hitted = string.Empty;

    bool isCleared = false;

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        GameObject e_check = GameObject.FindGameObjectWithTag("check_target");
        e_check.GetRigidbody().isKinematic = false;

        GameObject e_clear = GameObject.FindGameObjectWithTag("clear_target");

        element = e_clear.AddComponent<QuestionElement>();
        element.Init(EventTarget.CollisionType.TRIGGER_ENTER, false);
        element.SetCompareAttribute(QuestionElement.CompareType.TAG, "clear_target", "check_target");

        element.AddOnClearAction((pObject) =>
        {
            // Holds the clear back until DeleteTetoris sets it again after its two waits.
            element.IsClear = false;

            if (!isCleared)
            {
                isCleared = true;
                hitted = pObject.name;
                // The coroutine is started by name, so renaming DeleteTetoris breaks this call
                // without a compile error.
                StartCoroutine("DeleteTetoris");
            }
        });

        _manager.AddElement(element);
    }

    IEnumerator DeleteTetoris()
    {
        yield return new WaitForSeconds(0.2f);
        GameObject _terrain = GameObject.Find("Terrain");
        // The opposite side: "top" gives "bottom", and any other name gives "top".
        string _side = hitted.Equals("top") ? "bottom" : "top";
        GameObject _remove = GameObject.Find("block_" + hitted);
        GameObject _other = GameObject.Find(_side);
        GameObject _otherChild = GameObject.Find("block_" + _side);
        GameObject _hitSide = GameObject.Find(hitted);

		GameObject _blockRoot = _remove.transform.parent.gameObject;
		Debug.Log (_blockRoot);

        // The block's grandparent loses its Rigidbody2D, and each side then gets its own kinematic
        // body of mass 5.
        Destroy(_blockRoot.transform.parent.gameObject.GetComponent<Rigidbody2D>());

        Rigidbody2D _r = _other.AddComponent<Rigidbody2D>();
        _r.isKinematic = true;
        _r.mass = 5f;

        _otherChild.transform.parent = _other.transform;


        _r = _hitSide.AddComponent<Rigidbody2D>();
        _r.isKinematic = true;
        _r.mass = 5f;


        // These are deactivated only after the lookups above, because GameObject.Find skips
        // inactive objects.
        _terrain.SetActive(false);
        _remove.SetActive(false);

        GameObject _obj = GameObject.Find("Wall");

        yield return new WaitForSeconds(0.1f);

        element.IsClear = true;
    }

    /// <summary>
    /// Update 함수는 매프레임 호출되어 업데이트 합니다.
    /// </summary>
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
