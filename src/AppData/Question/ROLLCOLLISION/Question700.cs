using UnityEngine;
using System.Collections.Generic;

public class Question700 : QuestionBase
{
    private const string COLLISION = "Question700_Collision";


    private GameObject _gameLayer;


    /// <summary>
    /// Called by Unity when program starts.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        _gameLayer = GameObject.FindGameObjectWithTag("game");
        // Result is moved for this question only, and OnDisable puts it back at the origin.
        _gameLayer.transform.FindChild("Result").position = new Vector2(0.00f, -2.46f);


        //Contain object id that has catch ball.
        List<int> _hitted = new List<int>();

        QuestionJudgeManager manager = QuestionJudgeManager.Create();

        //add event check for clear.
        EventTarget _et = GameObject.FindGameObjectWithTag("clear_target").AddComponent<EventTarget>();
        _et.AddOnHitAction((Collider2D pCollider) =>
        {
            // Ids come from the rigidbody's object, so several colliders on one body share one id.
            Rigidbody2D r = ExtendUtil.GetRigidbody(pCollider.gameObject);
            int id = r.gameObject.GetInstanceID();

            // Each draw_root body advances the gacha once, however many times it hits the target.
            if (r.gameObject.tag.Equals("draw_root") && _hitted.IndexOf(id) == -1)
            {
                _hitted.Add(id);
                YaraidekaGachaAnimationController.Instance.ToNext();
            }
        });

        // Clearing the ids on reset lets the same bodies advance the gacha again.
        RegisterResetDelegate(() =>
        {
            //reset gacha.
            YaraidekaGachaAnimationController.Instance.Reset();

            //clear item's id.
            _hitted.Clear();
        });

    }
	
	/// <summary>
	/// Called by Unity when this object is Update phase.
	/// </summary>
	protected override void Update () 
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


    private void OnDisable()
    {
        _gameLayer.transform.FindChild("Result").position = new Vector2(0.00f, 0.00f);
    }
}
