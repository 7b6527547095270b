/*
 * Pushes draw_root objects upward when they hit this flower while its animation is not idle, once
 * per object until the quest resets. Hit objects' instance IDs go into a list that the quest's
 * reset delegate clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlowerCollisionController : MonoBehaviour {
	QuestionBase mQuestion;

	List<int> mList;

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start(){
		mQuestion = GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>();

		mList = new List<int>();

		EventTarget _event = this.gameObject.GetComponent<EventTarget>();

		_event.AddOnHitAction((Collision2D pCollision) =>
		{
			int id = pCollision.gameObject.GetInstanceID();

			// Each object is handled only on its first hit; later hits return here, even when the
			// first hit pushed nothing.
			if (mList.IndexOf(id) > -1)
				return;

			mList.Add(id);

			AnimatorStateInfo animatorState = gameObject.GetComponentList<Animator>()[0].GetCurrentAnimatorStateInfo(0);

			bool _state = !animatorState.IsTag("state_idle");

			GameObject obj = pCollision.gameObject;

			if (obj.tag.Equals("draw_root"))
			{
				if (_state)
				{
					Rigidbody2D rigidbody = obj.GetComponent<Rigidbody2D>();

					if (rigidbody != null)
					{
						Debug.Log("Hit");
						// Scaling the force by mass gives every body the same upward acceleration.
						rigidbody.AddForce(new Vector2(0f, 500 * rigidbody.mass));
					}

					ExtendUtil.IgnoreChildlenCollisions(gameObject, obj);
				}
			}
		});

		if (mQuestion != null)
		{
			mQuestion.RegisterResetDelegate(
			delegate
			{
				mList.Clear();
			});
		}
	}
}
