using UnityEngine;

/// <summary>
/// Question162
/// 
/// [遊び方]
/// ボール二つを動く足場の上にあるゴールに入れる問題
/// </summary>
public class Question162 : Question161
{

    private const string COLLISION = "Question162_Collision";

    private Question162_Collision _checker;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();

        _checker = GameObject.Find("collider").GetComponent<Question162_Collision>();
    }

    // Update is called once per frame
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

        _checker.Reset();
    }
}
