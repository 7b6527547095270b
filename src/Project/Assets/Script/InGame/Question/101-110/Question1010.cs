/*
 * Sets up a physics puzzle in which each of the four logo pieces collides only with its own holder
 * and the box front, while the box back collides with none of the listed pieces. Start looks up
 * every collider by object name and builds a shared list. It applies the ignore rules over that
 * list and then enables every listed collider. A trigger on the CheckClear object turns off a
 * logo's holder collider when a check_target object leaves it. A reset delegate turns all four
 * holders back on.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
/// <summary>
/// 四角容器の中に青い丸があり、
/// その横に四種類のオシャレなロゴ達が積まれている。
/// 容器の赤い取り出し口から見て、取り出し口から丸まで
/// 続く直線状に三角のロゴが配置。
/// 
/// クリア判定
/// 取り出し口の上部に青の四角が配置。
/// 青い丸が青い四角に触れたらクリア。
/// 
/// 出題内容
/// 中央の矢印（赤の壁ポケット部分ある？）のポケットを取り出して
/// 青い四角で塞いでいる穴を開通させて、青い丸を落とす。
/// 
/// 実装
/// ・容器にはロゴは衝突しない
/// ・ポケット内に置かれているロゴだけ移動できる
/// ・ロゴがポケットから飛び出て青い四角の付近に目的のロゴを置いて
/// 　滑り台から丸を落とす。
/// </summary>
public class Question1010 : QuestionBase {
    // 当たり判定用エンティティの参照
    private Collider2D m_BoxFrontColder;
    private Collider2D m_BoxBackColder;
    private Collider2D m_TriColder;
    private Collider2D m_SqrColder;
    private Collider2D m_CirColder;
    private Collider2D m_StarColder;
    private Collider2D m_TriHolderColder;
    private Collider2D m_SqrHolderColder;
    private Collider2D m_StarHolderColder;
    private Collider2D m_CirHolderColder;

    /// <summary>
    /// Holds the box back, the four logos and the four holders, but not the box front, so ignore
    /// passes over this list leave contacts between logos and the box front untouched.
    /// </summary>
    private List<Collider2D> m_Collides = new List<Collider2D>();

    private const string COLLISION = "Question1010_Collision";

    protected override void Start()
    {
        base.Start();
        m_BoxFrontColder = GameObject.Find("parts_apppass_boxfront_4").GetComponent<Collider2D>();
        m_BoxBackColder = GameObject.Find("parts_apppass_boxBack_minus1").GetComponent<Collider2D>();
        m_SqrColder = GameObject.Find("parts_apppass_roundSquare").GetComponent<Collider2D>();
        m_StarColder = GameObject.Find("parts_apppass_star").GetComponent<Collider2D>();
        m_TriColder = GameObject.Find("parts_apppass_triangle").GetComponent<Collider2D>();
        m_CirColder = GameObject.Find("parts_apppass_circle").GetComponent<Collider2D>();
        m_SqrHolderColder = GameObject.Find("SqrHolder").GetComponent<Collider2D>();
        m_StarHolderColder = GameObject.Find("StarHolder").GetComponent<Collider2D>();
        m_TriHolderColder = GameObject.Find("TriHolder").GetComponent<Collider2D>();
        m_CirHolderColder = GameObject.Find("CirHolder").GetComponent<Collider2D>();

        // 当たり判定設定したいオブジェクトをリストにいれる
        m_Collides.Add(m_BoxBackColder);
        m_Collides.Add(m_SqrColder);
        m_Collides.Add(m_StarColder);
        m_Collides.Add(m_TriColder);
        m_Collides.Add(m_CirColder);

        m_Collides.Add(m_SqrHolderColder);
        m_Collides.Add(m_StarHolderColder);
        m_Collides.Add(m_TriHolderColder);
        m_Collides.Add(m_CirHolderColder);

        // The box back ignores every listed collider, so logos and holders pass through it.
        BoxBackIgnoreLogos();
        // The box front ignores only the holders, so the logos keep hitting it.
        BoxFrontIgnoreHoders();

        // Each call first ignores the whole list and then re-enables the single pair with the
        // logo's own holder. In the reverse order that pair would stay ignored. The result is that
        // logos pass through each other and through the other holders.
        SqrCollideOnlyHolder();
        StarCollideOnlyHolder();
        CircleCollideOnlyHolder();
        TriCollideOnlyHolder();

        // 当たり判定を有効にしておく
        for (int i = 0; i < m_Collides.Count; ++i) {
            m_Collides[i].enabled = true;
        }

        QuestionJudgeManager manager = QuestionJudgeManager.Create();
        // Watches the CheckClear object for trigger exits, and only objects tagged check_target
        // pass the compare attribute.
        QuestionElement element_Clear = QuestionElement.Create(GameObject.Find("CheckClear"), EventTarget.CollisionType.TRIGGER_EXIT, true, 4);
        element_Clear.SetCompareAttribute(QuestionElement.CompareType.TAG, element_Clear.tag, "check_target");
        // The enter action is empty, so only the exit action does any work.
        element_Clear.AddOnHitAction((Collider2D enterCol) => {
        }, (Collider2D existCol) => {
            // クリア地点を抜けた時に、判定したい衝突オブジェクトだったら
            if (existCol.gameObject.tag != "check_target") {
                return;
            }
            // After this, the exiting logo no longer collides with its holder.
            HideHolder(existCol.gameObject.name);
        });

        manager.AddElement(element_Clear);
        manager.SetClearCount(true);

        // リセットされた時にHolderのEnableをTrueにする
        RegisterResetDelegate(() => {
            m_SqrHolderColder.enabled = true; 
            m_StarHolderColder.enabled = true;
            m_TriHolderColder.enabled = true;
            m_CirHolderColder.enabled = true;
        });
    }
    /// <summary>
    /// Matches the exiting object's name by case-sensitive substring, and the first match wins. For
    /// example, "parts_apppass_roundSquare" contains "Square", so only the square holder is turned
    /// off. A name containing none of the four keys changes nothing.
    /// </summary>
    private void HideHolder(string name) {
        Debug.Log("HideHolder name: " + name);
        if (name.Contains("Square")) {
            m_SqrHolderColder.enabled = false;
            return;
        }
        if (name.Contains("star")) {
            m_StarHolderColder.enabled = false;
            return;
        }
        if (name.Contains("triangle")) {
            m_TriHolderColder.enabled = false;
            return;
        }
        if (name.Contains("circle")) {
            m_CirHolderColder.enabled = false;
            return;
        }
    }

    private void BoxBackIgnoreLogos() {
        IgnoreCollisions(m_BoxBackColder, m_Collides, true);
    }
    private void BoxFrontIgnoreHoders() {
        Physics2D.IgnoreCollision(m_BoxFrontColder, m_SqrHolderColder, true);
        Physics2D.IgnoreCollision(m_BoxFrontColder, m_StarHolderColder, true);
        Physics2D.IgnoreCollision(m_BoxFrontColder, m_TriHolderColder, true);
        Physics2D.IgnoreCollision(m_BoxFrontColder, m_CirHolderColder, true);
    }

    private void SqrCollideOnlyHolder() {
        IgnoreCollisions(m_SqrColder, m_Collides, true);
        Physics2D.IgnoreCollision(m_SqrColder, m_SqrHolderColder, false);
    }
    private void StarCollideOnlyHolder() {
        IgnoreCollisions(m_StarColder, m_Collides, true);
        Physics2D.IgnoreCollision(m_StarColder, m_StarHolderColder, false);

    }
    private void TriCollideOnlyHolder() {
        IgnoreCollisions(m_TriColder, m_Collides, true);
        Physics2D.IgnoreCollision(m_TriColder, m_TriHolderColder, false);
    }
    private void CircleCollideOnlyHolder() {
        IgnoreCollisions(m_CirColder, m_Collides, true);
        Physics2D.IgnoreCollision(m_CirColder, m_CirHolderColder, false);
    }
    /// <summary>
    /// 衝突を検出しないリストに入れる
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="Ignores">Ignores.</param>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    private void IgnoreCollisions(Collider2D target, List<Collider2D> Ignores, bool flag) {
        // Applies the same flag between target and every entry in the list, so with true the
        // target stops colliding with each of them.
        int length = Ignores.Count;
        for (int i = 0; i < length; ++i) {
            Physics2D.IgnoreCollision(target, Ignores[i], flag);
        }
    }
    protected override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// Returns m_GameClear, which this class never assigns itself.
    /// </summary>
    public override bool CheckClear()
    {
        return m_GameClear;
    }

    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
}
