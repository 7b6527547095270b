using UnityEngine;

public class ScalableQuestion : MonoBehaviour
{
	private ScalableQuestionManager micro;

	public float scale = 1.0f;

	private void Start()
	{
        Debug.Log(GameObject.FindGameObjectWithTag("scalable_root"));
        GameObject ctrl = GameObject.FindGameObjectWithTag("scalable_root");
        if (ctrl == null) return ;
        this.micro = ctrl.GetComponent<ScalableQuestionManager>();
        this.micro.OnStartQuestion();
        this.micro.SetScale(scale);
	}

	private void OnDisable()
	{
        if (this.micro == null) return ;
		this.micro.OnQuitQuestion();
	}

	private void OnValidate()
	{
        if (this.micro == null) return ;
		this.micro.SetScale(scale);
	}

}
