/*
 * Keeps one process-wide list of ranking filter entries, shared through the static FilterList
 * field. SetFilterList rebuilds that list from four lists of ints and tags each value with the
 * category it came from.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// ランキングのフィルターに関する情報を保持＆保存
    /// </summary>
    public class RankingFilterManager
    {
        public RankingFilterManager()
        {
        }

        public static List<FilterData> FilterList = new List<FilterData>();

        public static void SetFilterList(List<int> dateList, List<int> difficultyList, List<int> tagList, List<int> clearRateList)
        {
            // Clearing first makes each call replace the previous selection instead of adding to
            // it.
            FilterList.Clear();

            // Entries are appended by category in the order date, difficulty, tag, clear rate, and
            // each input keeps its own order. For example, dateList {1, 2} and difficultyList {3}
            // with the other lists empty give DATE/1, DATE/2, DIFFICULTY/3.
            dateList.ForEach((v) =>
            {
                var tmp = new FilterData();
                tmp.TargetID = (int)FilterImageList.TargetID.DATE;
                tmp.Value = v;
                FilterList.Add(tmp);
            });

            difficultyList.ForEach((v) =>
            {
                var tmp = new FilterData();
                tmp.TargetID = (int)FilterImageList.TargetID.DIFFICULTY;
                tmp.Value = v;
                FilterList.Add(tmp);
            });
            
            tagList.ForEach((v) =>
            {
                var tmp = new FilterData();
                tmp.TargetID = (int)FilterImageList.TargetID.TAG;
                tmp.Value = v;
                FilterList.Add(tmp);
            });

            clearRateList.ForEach((v) =>
            {
                var tmp = new FilterData();
                tmp.TargetID = (int)FilterImageList.TargetID.CLEARRATE;
                tmp.Value = v;
                FilterList.Add(tmp);
            });
        }
    }
}
