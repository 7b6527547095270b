/*
 * Wraps an enemy's Animator: Show and Dead fire the Start and Destroy triggers. The OnAppeared and
 * OnDead messages it receives are forwarded to SGGameController, and OnDead also destroys this
 * object's parent.
 */
using UnityEngine;

public class SGEnemy : MonoBehaviour
{
    // 出現、死亡時にメッセージを送るオブジェクト
    private GameObject mRoot = null;
    // アニメーションプロパティ
    private Animator mAnimator = null;
    // 出現
    public void Show()
    {
        this.mAnimator.SetTrigger("Start");
    }
    // 死亡
    public void Dead()
    {
        this.mAnimator.SetTrigger("Destroy");
    }
    // SendMessageが送られるのでそのまま転送
    public void OnAppeared()
    {
        // メインロジックにコールバック
        SGGameController.Instance.OnEnemyAppeared();
    }
    // SendMessageが送られるので
    public void OnDead()
    {
        // メインロジックにコールバック
        SGGameController.Instance.OnEnemyDead();
        Destroy(this.mRoot);
    }

    // 参照作成
    private void Awake()
    {
        this.mRoot = this.gameObject.transform.parent.gameObject;
        this.mAnimator = this.gameObject.GetComponent<Animator>();
    }
}
