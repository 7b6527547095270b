/*
 * Spawns prefab instances under quest_main at a given point and, one update later, makes the
 * spawned object's reference points ignore collisions with the object named Egg. A reset delegate
 * destroys the spawned object, clears the tick and unsubscribes.
 */
using UnityEngine;

public class EggEmitter : MonoBehaviour
{
    // 射出オブジェクト
    public GameObject prefab;
    // 射出したオブジェクト
    private GameObject mObject;
    private GameObject mRoot;
    private EventTarget mEvent;
    private int mTick;

    private void Start()
    {
        // プレイ中のみ
        if(!ExtendUtil.IsInGame()) return;
        // いちいち追加するのも面倒くさすぎるのでここで動的に追加
        // これ一回しかしないし
        this.mEvent = this.gameObject.AddComponent<EventTarget>();
        this.mRoot = GameObject.FindGameObjectWithTag("quest_main");
        this.mRoot.GetComponent<QuestionBase>().RegisterResetDelegate(()=>{
            this.mTick = 0;
            if(this.mObject != null)
            {
                Destroy(this.mObject);
                this.mObject = null;
            }
            this.mEvent.RemoveOnUpdateEvent(this.IgnoreCollision);
        });
    }

    // 発射位置
    public void Emit(Vector2 pPosition)
    {
        // mTick is zeroed only by the reset delegate, so only the first Emit after a reset waits
        // one update. Later Emits find mTick above zero and apply the ignore on their first
        // update.
        mObject = Instantiate(this.prefab) as GameObject;
        mObject.transform.position = pPosition;
        this.mEvent.AddOnUpdateDelegate(this.IgnoreCollision);
        mObject.transform.parent = mRoot.transform;
    }

    // タマゴ壊れない問題を改善方法
    private void IgnoreCollision(int pFrame)
    {
        // 現在のTickが1以上なら実行
        if(this.mTick++ == 0) return;
        // 親同士、フレームごとに判定無視
        GameObject.Find(mObject.name + " Reference Points").IgnoreChildlenCollisions(GameObject.Find("Egg"));
        // あとは仕事が無いので消す
        this.mEvent.RemoveOnUpdateEvent(this.IgnoreCollision);
    }
}
