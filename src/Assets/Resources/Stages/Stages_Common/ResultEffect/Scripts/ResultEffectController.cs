using UnityEngine;

public class ResultEffectController : MonoBehaviour {
	
	public Vector2 displayPosition;
	
	private GameObject result;
	
	void Start ()
	{
		#if UNITY_EDITOR || UNITY_STANDALONE
		if(!ExtendUtil.IsInGame()){ return; }
		#endif
		
		GameObject gameLayer = GameObject.FindGameObjectWithTag ("game");
		result = gameLayer.transform.FindChild ("Result").gameObject;
		result.transform.position = displayPosition;
	}
	
	void OnDisable ()
	{
		if(result == null){ return; }
		result.transform.position = Vector2.zero;
	}
}
