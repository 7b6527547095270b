/*
 * Finds the object tagged scalable_root, tells its ScalableQuestionManager when this question
 * starts and is disabled, and sends it the scale value at start and on each inspector edit.
 */
using UnityEngine;

public class ScalableQuestion : MonoBehaviour
{
	private ScalableQuestionManager m_ScalableManager;

	public float scale = 1.0f;

	private void Start()
	{
        Debug.Log(GameObject.FindGameObjectWithTag("scalable_root"));
        GameObject ctrl = GameObject.FindGameObjectWithTag("scalable_root");
        // Without a tagged object the manager stays null, so OnDisable and OnValidate then do
        // nothing.
        if (ctrl == null) return ;
        this.m_ScalableManager = ctrl.GetComponent<ScalableQuestionManager>();
        this.m_ScalableManager.OnStartQuestion();
        this.m_ScalableManager.SetScale(scale);
	}

	private void OnDisable()
	{
        if (this.m_ScalableManager == null) return ;
		this.m_ScalableManager.OnQuitQuestion();
	}

	private void OnValidate()
	{
        if (this.m_ScalableManager == null) return ;
		this.m_ScalableManager.SetScale(scale);
	}

}
