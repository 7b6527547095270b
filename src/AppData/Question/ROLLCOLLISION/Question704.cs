/*
 * Builds three collision elements, one per koguchi_grp0 to koguchi_grp2, each starting in the
 * cleared state, plus a trigger element on Goal, all compared by name against Ball. When the ball
 * hits a pillar group, ChangeColorWithHitBar paints that group's sprites pink. When the manager
 * reports a game clear, the bottom field turns pink. m_checkHit stops a group from being
 * repainted. ResetQuestion restores white colors and clears those flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question704 : QuestionBase 
{
    private const string COLLISION = "Question704_Collision";

    private SpriteRenderer m_bottomSpriteRenderer;                                  //下フィールドのスプライトレンダラー
    /// <summary>
    /// Key i holds the SpriteRenderers found under koguchi_grp{i}, for i from 0 to 2.
    /// </summary>
    private Dictionary<int, List<SpriteRenderer>> m_BarSpriteRendererDic = new Dictionary<int, List<SpriteRenderer>>();
                                                                            //各柱のスプライトレンダラーのリスト
    private bool[] m_checkHit = new bool[3];                                //どの柱が打たされたかの判定に使用
    /// <summary>
    /// Red and blue at full, green at zero, fully opaque: magenta.
    /// </summary>
    private Color m_Pink = new Color(1.0f, 0, 1, 1); //指定した色
    
	// Use this for initialization
	protected override void Start ()
    {
        base.Start();

        //クイズの状態をチェックするマネージャのインスタンス
        QuestionJudgeManager manager = QuestionJudgeManager.Create();

        //ボールとゴールオブジェクトの取得
        GameObject _ball = GameObject.Find("Ball");
        GameObject goal = GameObject.Find("Goal");
        
        //色替え対象のスプライトレンダラー取得（各柱にいらないものが含まれていたので以下で対応）
        m_bottomSpriteRenderer = GameObject.FindGameObjectWithTag("field_bottom").GetComponent<SpriteRenderer>();

        //クイズエレメントごとの設定
        for (int i = 0; i < 3; i++)
        {
            // Found by name, so the scene needs objects named exactly koguchi_grp0, koguchi_grp1
            // and koguchi_grp2.
            GameObject obj = GameObject.Find("koguchi_grp" + i);

            //子階層から色替え対象のスプライトレンダラーを抽出
            SpriteRenderer[] sp = obj.GetComponentList<SpriteRenderer>();
            // Copied into a List so ForEach can recolor them later.
            List<SpriteRenderer> list = new List<SpriteRenderer>();
            foreach (SpriteRenderer s in sp)
            {
                list.Add(s);
            }
            //設定したスプライトレンダラーをピンク色に変更する際に使用
            m_BarSpriteRendererDic.Add(i, list);

            //ボールと当たったことを確認するエレメントの作成
            QuestionElement _element = QuestionElement.Create(obj, EventTarget.CollisionType.COLLISION_ENTER, false);
            // Matches on the names of this pillar group and the ball.
            _element.SetCompareAttribute(QuestionElement.CompareType.NAME, obj.name, _ball.name);
            _element.SetDafaultClearState(true);

            _element.AddOnHitAction((Collider2D c2d) => 
            {
                //ボールから来たとして、色替えの処理を行う
                if (c2d.transform.GetChild(0).gameObject.name == _ball.name)
                {
                    // GetChild(0) throws if the colliding object has no children, so the colliding
                    // object needs at least one child.
                    ChangeColorWithHitBar(_element.gameObject);
                }
            });
            //クイズマネージャに設定したエレメントを登録
            manager.AddElement(_element);
        }
        {
            //ゴールとの接触を確認するエレメントの作成
            QuestionElement _element = QuestionElement.Create(goal, EventTarget.CollisionType.TRIGGER_ENTER, true);
            _element.SetCompareAttribute(QuestionElement.CompareType.NAME, goal.name, _ball.name);
            manager.AddElement(_element);
            manager.RegisterOnGameClearDelegate(() => 
            {
                m_bottomSpriteRenderer.color = m_Pink;
            });
        }
    }
	
    //色替え用のメソッド
    private bool ChangeColorWithHitBar(GameObject _obj)
    {
        //柱ごとに名称の末尾が２つあり、最後の一つ数字を取得（０か１）取得するのが２ではないのは、互換性を保つためこのクイズのみの設定としたいため
        string s = _obj.name.Substring(_obj.name.Length - 1);
        int conv;
        int num = 0;
        //数字にできた場合（０か１）に使用するカウント
        if (int.TryParse(s, out conv))
        {
            num = int.Parse(s);
        }

        //すでに打った柱の場合、チェックを変えないリターンで抜けに行く
        if (m_checkHit[num])
            return false;

        //指定した柱をピンク色に塗る（スプライトレンダラーをピンク色に）
        m_BarSpriteRendererDic[num].ForEach(x => { x.color = m_Pink; });

        //使用したカウントをTrueに
        m_checkHit[num] = true;
        return true;
    }

    //リセットイベントに設定されたメソッド
    private void ResetBarColor()
    {
        // Assumes keys 0 to 2 were all added in Start; a missing key throws KeyNotFoundException.
        for (int i = 0; i < 3; i++)
        {
            //子オブジェクトが持っていたスプライトレンダラーをすべて元の色で登録
            m_BarSpriteRendererDic[i].ForEach(x => x.color = Color.white);
        }
        //フィールドの色をリセット
        m_bottomSpriteRenderer.color = Color.white;
    }
	
	// Update is called once per frame
	protected override void Update ()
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

        // Colors are restored before the hit flags are cleared, and both happen after the base
        // reset.
        ResetBarColor();
        for (int i = 0; i < m_checkHit.Length; i++)
        {
            m_checkHit[i] = false;
        }
    }
}
