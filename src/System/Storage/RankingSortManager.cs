namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// ランキングの並び替え条件を保持
    /// サーバへは「CurrentSortID + 1」を並び替え対象、昇順 1 / 降順 2 を並び順として送る
    /// </summary>
    public static class RankingSortManager
    {
        /// <summary>
        /// 並び替え対象の表示名(並び替えダイアログの項目)
        /// </summary>
        public static readonly string[] SORT = new string[]
        {
            "投稿日時",
            "プレイ数",
            "クリア率",
            "マイリスト数",
            "いいね数",
            "難易度",
        };

        /// <summary>
        /// 現在の並び替え対象(SORT のインデックス)
        /// </summary>
        public static int CurrentSortID = 0;

        /// <summary>
        /// 現在の並び順が昇順か
        /// </summary>
        public static bool CurrentOrderAsc = false;

        /// <summary>
        /// 一覧を取得した時刻(UNIX時間)。続きを取得しても同じ一覧になるように送る
        /// </summary>
        public static long CurrentDateTime = 0;

        /// <summary>
        /// 現在の検索キーワード
        /// </summary>
        public static string[] CurrentSearchTarget = new string[0];

        /// <summary>
        /// ヘッダに出す並び替え条件
        /// </summary>
        public static string GetSortDisplayString()
        {
            return SORT[CurrentSortID] + (CurrentOrderAsc ? "(昇順)" : "(降順)");
        }
    }
}
