using jp.co.lanvivia.physics.craft.define;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// シーンをまたいで受け渡すデータ
    /// </summary>
    public static class SceneStraideData
    {
        /// <summary>  選択中のクラフト  </summary>
        public static CraftDataInfo SelectCraftDataInfo;
        /// <summary>  選択中のマイリストスロット  </summary>
        public static int SelectSaveSlotID;
        /// <summary>  メインメニューで次に開くページ  </summary>
        public static MENU_PAGE NextMenuPage = MENU_PAGE.RANKING;
        /// <summary>  メインメニューに戻った時に詳細ダイアログを開くか  </summary>
        public static bool IsShowingDetailDialog;

        /// <summary>  ランキングに戻った時に復元する一覧(クラフトID)  </summary>
        public static int[] PrevRankingList;
        /// <summary>  復元する広告の位置  </summary>
        public static int[] PrevRankingAdList;
        /// <summary>  復元するランキングの状態(RankingManager.RANKING_STATE)  </summary>
        public static int PrevRankingState;
        /// <summary>  復元する一覧の最後の番号  </summary>
        public static int PrevCurrentRankingNo;
        /// <summary>  復元するスクロール位置  </summary>
        public static float PrevRrankingScrollbarValue;
    }
}
