/*
 * Attaches an AnchoredJointLineRenderer to every check_target object and wraps each in a
 * QuestionElement whose clear state simply mirrors whether that line reports being cut. The judge
 * text is placed lower and further left when the device language is en_US.
 */
using UnityEngine;

/// <summary>
/// Question639 : ステ替実験
/// ボールを目的地まで運ぶ
/// 元の問題に関節が追加されている
/// </summary>
public class Question639 : QuestionBase
{
    private const string COLLISION = "Question639_Collision";

    public Question639() : base(){}

    protected override void Start()
    {
        base.Start();

        QuestionJudgeManager _manager = QuestionJudgeManager.Create();

        _manager.SetTextPosition(new Vector3(3.38f, -7.18f, 0.0f));

        // The en_US position replaces the one set just above, so the default applies to every
        // other language.
        if(SystemLanguageManager.GetDeviceLanguage() == "en_US")
        {
            _manager.SetTextPosition(new Vector3(2.9f, -6.4f, 0.0f));
        }

		GameObject[] _check_target = GameObject.FindGameObjectsWithTag( "check_target" );

		foreach(GameObject _object in _check_target)
		{
            AnchoredJointLineRenderer _line = _object.AddComponent<AnchoredJointLineRenderer>();
			// MaxDistance is set to 3.2 for every line.
			_line.MaxDistance = 3.2f;

            QuestionElement _element = QuestionElement.Create(_object);
            // Collider events are removed, so the element's IsClear comes only from the update
            // delegate below.
            _element.AllDeleteColliderEvents();

            _element.AddOnUpdateDelegate(delegate (int pValue) {

				// Rechecked every update, so IsClear follows IsCutted both ways rather than
				// latching on the first cut.
				_element.IsClear = _line.IsCutted;

            });

			_manager.AddElement(_element);
		}
    }

	/// <summary>
	/// Updates the frame.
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
