namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// 検索フィルターの種類
    /// </summary>
    public static class FilterImageList
    {
        /// <summary>
        /// フィルターの対象(サーバへ送る target_id)
        /// </summary>
        public enum TargetID
        {
            DATE = 1,       // 投稿日 1:今日 2:今週 3:今月
            DIFFICULTY,     // 難易度 1:HARD 2:NORMAL 3:EASY
            TAG,            // カテゴリタグ(値はタグID)
            CLEARRATE,      // クリア率
        }
    }
}
