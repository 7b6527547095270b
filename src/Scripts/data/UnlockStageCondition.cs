/*
 * Links an external condition and a purchase item with two counts, an event-page flag and a list
 * of next stages.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.data
{
    public class UnlockStageCondition : ScriptableObject
    {
        public ExtUnlockCondition extUnlockCondition;
        public IAPItemInformation purchaseItem;
        public int nextOpenQCount;
        public int nextOpenStageCount;
        public bool hasEventPage;
        public List<StageInformation> nextStages = new List<StageInformation>();
    }
}
