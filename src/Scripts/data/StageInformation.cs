/*
 * Describes one stage as an asset: a numeric uid, display and alias names, image and BGM
 * references as AssetInformation, a hint-movie flag and the list of its questions.
 */
using jp.co.zenvelia.resman.res;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.data
{
    public class StageInformation : ScriptableObject
    {
        public int stageUID;
        public string displayedStageName;
        public string displayedStageShortName;
        public string aliasStageName;
        public AssetInformation yearImage;
        public AssetInformation menuBgm;
        public AssetInformation gameBgm;
        public AssetInformation defaultViewBG;
        public AssetInformation maskForDefaultViewBG;
        public AssetInformation thumbnailViewBG;
        public bool hintMovieIsReady;
        public List<QuestionInformation> questions = new List<QuestionInformation>();
    }
}
