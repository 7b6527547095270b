/*
 * Tracks two goals, Goal_0 and Goal_1. When a check_target collider hits a goal, that goal hides
 * its sprites and disables its box collider, and the reset delegate shows them all again. Each
 * goal's QuestionElement is the key that links a hit back to its GoalInfo record.
 */
using UnityEngine;
using System.Collections.Generic;

public class Question898 : QuestionBase {

    private const string COLLISION = "Question898_Collision";

    private List<GoalInfo> m_GoalInfoList = new List<GoalInfo>();

    public Question898() {
    }

    // Use this for initialization
    protected override void Start() {
        base.Start();


        // Goal names are built from the index, so the scene must hold objects named Goal_0 and
        // Goal_1.
        for (int i = 0; i < 2; i++) {
            GameObject obj = GameObject.Find("Goal_" + i);
            m_GoalInfoList.Add(new GoalInfo(obj));

            // _gElement is declared inside the loop, so each lambda captures its own goal's
            // element rather than the last one.
            var _gElement = obj.GetComponent<QuestionElement>();
            _gElement.AddOnHitAction((Collider2D col) => {
                if (col.gameObject.tag != "check_target") return;
                // Matching by element hides only the goal that was hit. The other goal stays
                // visible and able to collide.
                m_GoalInfoList.ForEach(x => {
                    if (x.m_Element == _gElement) {
                        x.ShowSprite(false);
                    }
                });
            });
        }

        RegisterResetDelegate(() => {
            m_GoalInfoList.ForEach(x => {
                x.ShowSprite(true);
            });
        });
    }

    // Update is called once per frame
    protected override void Update() {
        base.Update();
    }

    public override bool CheckClear() {
        return m_GameClear;
    }

    public override void ResetQuestion() {
        base.ResetQuestion();
    }

    /// <summary>
    /// Holds one goal's object, its box collider and the sprite renderers that ShowSprite toggles
    /// together.
    /// </summary>
    private class GoalInfo {

        private GameObject m_Obj;
        private BoxCollider2D m_Collider;
        private List<SpriteRenderer> m_SpriteList = new List<SpriteRenderer>();
        public QuestionElement m_Element;

        public GoalInfo(GameObject obj) {
            m_Obj = obj;
            m_Element = obj.GetComponent<QuestionElement>();
            m_Collider = obj.GetComponent<BoxCollider2D>();
            m_SpriteList = searchHierarchySprite();
        }

        public void ShowSprite(bool flag) {
            m_SpriteList.ForEach(x => {
                x.enabled = flag;
            });
            // Disabling the box collider along with the sprites stops the hidden goal from
            // reporting further hits until it is shown again.
            m_Collider.enabled = flag;
        }

        /// <summary>
        /// Collects the SpriteRenderer of each direct child in child order, then appends the goal
        /// object's own renderer last.
        /// </summary>
        private List<SpriteRenderer> searchHierarchySprite() {

            List<SpriteRenderer> _renderList = new List<SpriteRenderer>();

            if (m_Obj.transform.childCount == 0) {
                return null;
            }

            for (int i = 0; i < m_Obj.transform.childCount; i++) {
                SpriteRenderer render = m_Obj.transform.GetChild(i).GetComponent<SpriteRenderer>();
                _renderList.Add(render);
            }

            _renderList.Add(m_Obj.GetComponent<SpriteRenderer>());

            return _renderList;
        }
    }
}
