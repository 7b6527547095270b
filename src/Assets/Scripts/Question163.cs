using UnityEngine;

/// <summary>
/// Question163
/// 
/// [遊び方]
/// ボールを二つのパーツにあたらないようにして穴の中に入れる問題
/// </summary>
public class Question163 : Question161
{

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
