/*
 * Clears when a fan touches five numbered colliders in order starting from the one ending in 0.
 * Each hit parses the last character of the collider's name as an index into five flags; index 0
 * first clears all flags, so the sequence restarts. Update counts set flags from index 0 and stops
 * at the first unset one, calling the manager's GameClear once all five are set. ResetQuestion
 * clears the flags.
 */
using UnityEngine;

/// <summary>
/// Question623 : ステんレーザーとバー
/// 壁にＵの字のコライダーを設置し、バーが連鎖的に進行する
/// </summary>
public class Question623 : QuestionBase
{
    private const string COLLISION = "Question623_Collision";
    /// <summary>
    /// One flag per collider; the trailing digit of a collider's name must be 0 to 4 to be a valid
    /// index.
    /// </summary>
    private bool[] m_checkFlag = new bool[] { false, false, false, false, false };
    private QuestionJudgeManager m_manager;
    private int m_countTrigger;
    private int m_hitColliderNum;

    public Question623() : base(){}

    protected override void Start()
    {
        base.Start();

        m_manager = QuestionJudgeManager.Create();
        m_manager.SetTextPosition(new Vector3(-2.1f, 0.17f, 0.0f));

		GameObject _fan = GameObject.Find( "fan" );

		QuestionElement _clearElement = QuestionElement.Create( _fan, EventTarget.CollisionType.TRIGGER_ENTER, true, 5);
        _clearElement.SetCompareAttribute( QuestionElement.CompareType.TAG, "check_target", "clear_target" );
        _clearElement.AddOnHitAction(delegate(Collider2D colli2d)
        {
            // Only objects whose names contain Collider are counted.
            if (!colli2d.gameObject.name.Contains("Collider")) return;

            string _ns = colli2d.gameObject.name;
            Debug.Log("_ns: " + _ns);

            int number;
            // Names not ending in a digit are skipped here, so the int.Parse below always receives
            // a digit.
            if( !int.TryParse( _ns.Substring( _ns.Length -1 ), out number ) ) {return;};

            m_hitColliderNum = int.Parse(_ns.Substring(_ns.Length-1));

            CheckStartRightRotationFromDefaultPosition();

        });
        m_manager.AddElement(_clearElement);

    }

    private void CheckStartRightRotationFromDefaultPosition()
    {
        // Hitting collider 0 again wipes earlier progress, e.g. hits 0,1,2 then 0 leave only flag
        // 0 set.
        if (m_hitColliderNum == 0) ResetCheck();
        m_checkFlag[m_hitColliderNum] = true;
    }

    private void ResetCheck()
    {
        for (int i = 0; i < m_checkFlag.Length; i++)
        {
            m_checkFlag[i] = false;
        }
    }

	protected override void Update()
	{
		base.Update();
        // Recounted from zero each frame; any unset flag returns before the clear check, so
        // GameClear needs all five.
        m_countTrigger = 0;
        for (int i = 0; i < m_checkFlag.Length; i++)
        {
            if (!m_checkFlag[i]) return;
            m_countTrigger++;
        }
        if (m_countTrigger == m_checkFlag.Length) m_manager.GameClear();
    }

    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        ResetCheck();
        base.ResetQuestion();
    }
}
