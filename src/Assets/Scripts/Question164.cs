using UnityEngine;

/// <summary>
/// Question164
/// 
/// [遊び方]
/// ボール二つを動く足場から落としてフィールドにあるゴールに入れる問題
/// </summary>
public class Question164 : Question162
{

    private const string COLLISION = "Question164_Collision";

	// Use this for initialization
    protected override void Start()
    {
        base.Start();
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
    }
}
