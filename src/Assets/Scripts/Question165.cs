using UnityEngine;

/// <summary>
/// Question165
/// 
/// [遊び方]
/// ボール2つを動く足場から板の上に落として固定して不規則なゴールに入れる問題
/// </summary>
public class Question165 : Question161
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
