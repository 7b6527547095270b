/*
 * Holds the tutorial's stage, an integer count and a list of stages.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.data
{
    public class TutorialInformation : ScriptableObject
    {
        public StageInformation stage;
        public int count = 0;
        public List<StageInformation> unlockStages = new List<StageInformation>();
    }
}
