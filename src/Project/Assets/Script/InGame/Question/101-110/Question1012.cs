/*
 * Players must touch four bases in order, base0 through base3, to clear the question. A separate
 * BaseCondition object tracks which bases have been reached. Each base's hit action accepts a
 * touch only when three things hold: the colliding object is tagged check_target, that base is not
 * already marked, and the base before it is marked. An accepted touch runs a callback that colours
 * the base magenta and raises m_CountBaseNum. The judge manager reports the clear once that count
 * reaches HomeBaseNum. Reset sets the count to zero, makes the bases white again and clears
 * BaseCondition's marks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ボールを家に持ち帰ろう
/// 
/// </summary>
public class Question1012 : QuestionBase {

    private const string COLLISION = "Question1012_Collision";
    /// <summary>
    /// Used both as the number of base objects to look up and as the count that clears the
    /// question.
    /// </summary>
    private const int HomeBaseNum = 4;

    QuestionJudgeManager m_Manager;

    List<QuestionElement> m_Elements;
    /// <summary>
    /// Grows by one per newly accepted base, so it can only reach 4 after base0, base1, base2 and
    /// base3 are touched in that order.
    /// </summary>
    int m_CountBaseNum = 0;

    /// <summary>
    /// ベース単体クラス
    /// </summary>
    class BaseCondition {
        /// <summary>
        /// One entry per element, at the same index: 1 means the base has been reached since the
        /// last Reset, 0 means it has not.
        /// </summary>
        int[] hitState;
        List<QuestionElement> m_Elements = new List<QuestionElement>();
        public BaseCondition(List<QuestionElement> elements) {
            // The caller's list is stored as given, so indexes here match m_Elements in
            // Question1012.
            this.m_Elements = elements;
            this.hitState = new int[elements.Count];
            Reset();
        }

        /// <summary>
        /// BaseNumを一番にこの関数を登録してください
        /// </summary>
        /// <param name="BaseNum">Base number.</param>
        /// <param name="callBack">Call back.</param>
        public void OnFirstTouchBase(int BaseNum, Action callBack) {
            int baseNum = BaseNum;
            // Each condition below returns early, so a touch that fails any of them leaves
            // hitState and the callback untouched. For example, touching base2 right after base0
            // is ignored because hitState[1] is still 0.
            m_Elements[baseNum].AddOnHitAction((Collider2D col) => {
                // すでにこの家のベースに当たっていたら
                if (AlreadyHitBase(baseNum)) {
                    return;
                }
                if (!IsHitBaseBallPlayer(col)) {
                    return;
                }

                // 1つ前のベースに当たっていなければ実行しない
                if (!IsHitPreBaseNum(baseNum)) {
                    return;
                }
                
                // The base is marked before the callback runs, so later triggers on the same base
                // return at AlreadyHitBase and the count is not raised twice.
                hitState[baseNum] = 1;

                m_Elements[baseNum].IsClear = true;
                callBack();
            });
        }
        /// <summary>
        /// ここにResetで呼び出す処理内容を記述
        /// </summary>
        public void Reset() {
            for (int i = 0; i < hitState.Length; ++i) {
                hitState[i] = 0;
            }
        }

        /// <summary>
        /// すでにベースに当たっているか確認
        /// </summary>
        /// <returns><c>true</c>, if base was alreaded, <c>false</c> otherwise.</returns>
        /// <param name="baseNum">Base number.</param>
        bool AlreadyHitBase(int baseNum) {
            if (hitState[baseNum] == 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// １つ前のベースに当たっているか確認
        /// </summary>
        /// <returns><c>true</c>, if hit pre base state was ised, <c>false</c> otherwise.</returns>
        /// <param name="baseNum">Base number.</param>
        bool IsHitPreBaseNum(int baseNum) {
            // Base 0 has no earlier base, so touching it is always allowed to start the sequence.
            if (baseNum == 0) {
                return true;
            }

            if (hitState[baseNum - 1] == 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ベースボールプレイヤーというタグのオブジェクトに当たっているか確認
        /// </summary>
        bool IsHitBaseBallPlayer(Collider2D col) {
            if (col.gameObject.tag != "check_target") {
                return false;
            }
            return true;
        }
    }

    protected override void Start()
    {
        base.Start();

        m_Manager = QuestionJudgeManager.Create();
        m_Elements = new List<QuestionElement>();


        // Looks up objects named base0 to base3, so the scene must contain all four under these
        // exact names.
        for (int count = 0; count < HomeBaseNum; ++count) {
            GameObject obj = GameObject.Find("base" + count); //ベース
            QuestionElement qElement =
                QuestionElement.Create(obj, EventTarget.CollisionType.TRIGGER_ENTER, true);
            qElement.SetCompareAttribute(QuestionElement.CompareType.TAG,
                                         obj.tag, "check_target");
            m_Elements.Add(qElement);
            // The same element goes into the local list, which BaseCondition indexes, and into the
            // judge manager.
            m_Manager.AddElement(qElement);
        }

        // Magenta (red 1, green 0, blue 1) marks a base that has been reached.
        Color _clearBaseCol = new Color(1f, 0f, 1f);
        BaseCondition _baseCondition = new BaseCondition(m_Elements);
        // One registration per base. Each callback names its own index, so the base that is
        // coloured is the one that was touched.
        _baseCondition.OnFirstTouchBase(0, () => {
            ChangeHomeBaseColor(0, _clearBaseCol);
            m_CountBaseNum++;
            JudgeClear(m_CountBaseNum);
        });

        _baseCondition.OnFirstTouchBase(1, () => {
            ChangeHomeBaseColor(1, _clearBaseCol);
            m_CountBaseNum++;
            JudgeClear(m_CountBaseNum);
        });

        _baseCondition.OnFirstTouchBase(2, () => {
            ChangeHomeBaseColor(2, _clearBaseCol);
            m_CountBaseNum++;
            JudgeClear(m_CountBaseNum);
        });

        _baseCondition.OnFirstTouchBase(3, () => {
            ChangeHomeBaseColor(3, _clearBaseCol);
            m_CountBaseNum++;
            JudgeClear(m_CountBaseNum);
        });

        // リセットされた時にベースの色を白に戻す
        RegisterResetDelegate(() => {
            m_CountBaseNum = 0;
            for (int count = 0; count < HomeBaseNum; ++count) {
                ChangeHomeBaseColor(count, Color.white);
            }
            // Clearing hitState means the sequence must begin again at base0 after a reset.
            _baseCondition.Reset();
        });
    }


    // クリアの判定
    void JudgeClear(int num) {
        // The clear fires when num reaches 4. The fourth accepted touch passes 4 here.
        if (HomeBaseNum <= num) {
            m_Manager.GameClear();
        }
    }

    void ChangeHomeBaseColor(int baseNum, Color col) {
        //範囲外だったら
        if (baseNum < 0 || 3 < baseNum) {
            Debug.Log(string.Format("baseNum range is 0 to 3 touchNum is {0}", baseNum));
            return;
        }

        var baseObj = GameObject.Find("base" + baseNum);
        ChangeColor(baseObj, col);
    }

    /// <summary>
    /// 再帰的に見つけ色を変える
    /// </summary>
    /// <param name="go">Go.</param>
    void ChangeColor(GameObject go, Color col) {
        // Every SpriteRenderer on this object is recoloured, not only the first one.
        if (HasSpritRnder(go)) {
            var spritRenders = go.GetComponents<SpriteRenderer>();
            foreach (SpriteRenderer render in spritRenders) {
                render.color = col;
            }
        }

        // Recursion walks the whole child hierarchy depth first, so sprites nested under the base
        // are also tinted.
        int childLength = go.transform.childCount;
        for (int i = 0; i < childLength; ++i) {
            ChangeColor(go.transform.GetChild(i).gameObject, col);
        }
    }

    /// <summary>
    /// スプライトレンダークラスを持っているもの
    /// </summary>
    /// <returns><c>true</c>, if spritrnder was hased, <c>false</c> otherwise.</returns>
    /// <param name="go">Go.</param>
    bool HasSpritRnder(GameObject go) {
        if (go.GetComponent<SpriteRenderer>() != null) {
            return true;
        }
        return false;
    }

    protected override void Update()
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
    }





}
