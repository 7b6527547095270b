using UnityEngine;

public class SphereCheckScript : MonoBehaviour 
{
	void Start () {
	
	}

	void Update () 
	{
	
	}
	
	void OnTriggerEnter2D (Collider2D _collider)
	{
		if (_collider == null)
		{
			return;
		}
		// 구슬이 물체 경계선에 침범했다.
		if(GameData.QuestionConsecutiveNumbers != 49)  // last scene marble
		{
			if (_collider.gameObject.tag == "check_area" || _collider.gameObject.tag == "clear_target")
			{
				return;
			}
		} 
		else
		{
			if (_collider.gameObject.tag == "check_area")
			{
				return;
			}
		}

		// 라인값 무효.. 라인 강제 삭제!!
		SingletonScript<PhysicsDrawManagerScript>.Instance.InvalidTouchPos();
	}
}
