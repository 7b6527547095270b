/*
 * Lists stages in order, each Data entry pairing a stage with its unlock condition and an
 * event-page flag, plus a tutorial reference and an inspector-read-only stage count.
 */
using jp.co.zenvelia.attribute;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.data
{
    public class StageComposition : ScriptableObject
    {
        [System.Serializable]
        public class Data
        {
            public UnlockStageCondition unlockCondition;
            public StageInformation stage;
            public bool hasEventPage;
        }

        [ReadonlyOnInspector]
        public int allPlatformStageCount = 0;
        public TutorialInformation tutorial;
        public List<Data> stageList = new List<Data>();
    }
}
