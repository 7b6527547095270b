using UnityEngine;

public class Question94 : QuestionBase {
    private const string COLLISION = "Question94_Collision";

    public Question94() { }

    protected override void Start() {
        base.Start();

        GameObject answerHitObject = GameObject.FindGameObjectWithTag("check_target");
        answerHitObject.AddComponent(System.Type.GetType(COLLISION));
        GameObject[] questionHitObject = GameObject.FindGameObjectsWithTag("question_root");

        for (int i = 0; i < questionHitObject.Length; i++) {
            Rigidbody2D rigid = questionHitObject[i].GetComponent<Rigidbody2D>();
            // Each question_root object must carry a Rigidbody2D, or GetComponent returns null and
            // this line throws.
            rigid.isKinematic = false;
        }
    }

    protected override void Update() {
        base.Update();
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
    }

    //以下はQuestion_Collisionから呼ばれる関数

    /*
     * GameClear(GameObject _collider)
     * ゲームクリアの演出と状態更新を行う
     * 引数
     * GameObject _collider : Question94_Collisionで当たっているオブジェクトを格納したもの
     */
    public void GameClear(GameObject _collider) {
        SpriteRenderer renderer = _collider.GetComponent<SpriteRenderer>();
        renderer.color = m_Color;
        renderer.sortingOrder = 3;
        m_GameClear = true;
    }
}
