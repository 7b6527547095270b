/*
 * Changes the layout of the TextArea object only when the device language is en_US; other
 * languages keep the scene's layout, and the class adds no clear logic.
 */
using ExtendUtility;
using UnityEngine;
using UnityEngine.UI;

public class Question399 : QuestionBase
{
    const string COLLISION = "Question399_Collision";
    public Question399()
    {
    }

    protected override void Start()
    {
        base.Start();

        if (SystemLanguageManager.GetDeviceLanguage() == "en_US")
        {
            GameObject _TextArea = GameObject.Find("TextArea");
            // Assigning a Vector2 to position sets the z coordinate to 0.
            _TextArea.transform.position = new Vector2(-1.16f, 1.16f);
            _TextArea.transform.localScale = new Vector2(0.8f, 0.8f);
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
