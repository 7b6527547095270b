/*
 * Makes a flower appear when a check_target collider touches it, and sometimes spawns a monster
 * flower beside it. The first such hit sets a flag, shows the sprite and collider after a random
 * delay, and rolls against monsterPer to call MonsterFlowerFactory. The quest's reset delegate
 * clears the flag, hides the flower, restarts its animator object and destroys the spawned
 * monsters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FlowerController : MonoBehaviour {
	public int monsterPer;

	public int monsterIndex;

	private bool mIsAnimate = false;

	/// <summary>
	/// 反転用のスケール
	/// </summary>
	public Vector2 scale;

	/// <summary>
	/// True when the quest_main object has a QuestionBase; Start does nothing otherwise.
	/// </summary>
	public bool IsGame
	{
		get
		{
			return GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>() != null;
		}
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Start () {
		if (!IsGame)
			return;

		//イベントクラス取得
		EventTarget _event = this.gameObject.AddComponent<EventTarget>();

		//接触判定
		_event.AddOnHitAction(
			(Collider2D pCollider)=>
			{
				if (mIsAnimate)
					return;

				if (!pCollider.gameObject.tag.Equals("check_target"))
					return;

				mIsAnimate = true;
				// The delay is random between 0.1 and 0.5 seconds. Below, Range(0, 100) yields 0
				// to 99, so monsterPer acts as a percentage: with 30, rolls 0 to 29 spawn a
				// monster, 0 never spawns and 100 always does.
				StartCoroutine(StartAnimation(UnityEngine.Random.Range(0.1f, 0.5f)));

				//キャラクターを出現させるか判定
				if (UnityEngine.Random.Range(0, 100) < monsterPer)
                    this.CreateMonsterFlower(new Vector2(this.gameObject.transform.position.x - 1, -5));
			}
		);

        QuestionBase _quest = GameObject.FindGameObjectWithTag("quest_main").GetComponent<QuestionBase>();

        _quest.RegisterResetDelegate(Reset);
	}

    void Reset()
    {
        mIsAnimate = false;

        // Stops a pending StartAnimation, so it cannot show the flower again after the reset.
        StopAllCoroutines();

        this.gameObject.GetComponentList<SpriteRenderer>()[0].enabled = false;
        this.gameObject.GetComponentList<PolygonCollider2D>()[0].enabled = false;

        Animator animator = this.gameObject.GetComponentList<Animator>()[0];
        GameObject obj = animator.gameObject;
        // Deactivating and reactivating the animator's object returns its animation to the default
        // state.
        obj.SetActive(false);
        obj.SetActive(true);

        Collider2D collider = this.gameObject.GetComponent<Collider2D>();
        // Toggling the trigger collider lets overlaps be detected afresh after reset.
        collider.enabled = false;
        collider.enabled = true;

        MonsterFlowerFactory.Reset();
    }

	void CreateMonsterFlower(Vector2 pCoords)
	{
		GameObject _monster = MonsterFlowerFactory.Create(this.monsterIndex);

		_monster.transform.position = pCoords;

		_monster.transform.localScale = this.scale;

        _monster.GetComponentList<SpriteRenderer>()[0].enabled = true;

        _monster.GetComponentList<Collider2D>()[0].enabled = true;

        Animator animator = _monster.GetComponentList<Animator>()[0];

        animator.SetBool("IsStart", true);
    }

	IEnumerator StartAnimation(float pDelay)
    {
		//遅延処理
		yield return new WaitForSeconds(pDelay);

		//描画を有効化
		this.gameObject.GetComponentList<SpriteRenderer>()[0].enabled = true;

		//当たり判定を有効化
		this.gameObject.GetComponentList<PolygonCollider2D>()[0].enabled = true;

        //花を揺らす
        this.gameObject.GetComponentList<Animator>()[0].SetBool("IsStart", true);
    }
}
