/*
 * Common response for the craft-list calls. The summary list is read only after the common fields
 * parse and the error code is OK, and ToJSON writes it back under the same key.
 */
using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiCraftListResponse
    //. Swift protocol QCraftWebApiCraftListResponse
    //
    // 作品一覧取得 API(注目・新着・ランキング・フォロー作者・検索)のレスポンスデータを格納するクラス
    //
    public abstract class QCraftWebApiCraftListResponse : WebApiResponse
    {
        //. Swift var craft_summary_data_list: [ CraftSummaryData ] { get set }
        public List<CraftSummaryData>
        CraftSummaryDataList { get; set; }

        public
        QCraftWebApiCraftListResponse()
            : base()
        {
            // Starts as an empty list so that readers and ToJSON still have a list when an error
            // response skips the read below.
            this.CraftSummaryDataList = new List<CraftSummaryData>() ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            // An error code still counts as a successful parse. The list keeps whatever value it
            // had before.
            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            // The key must exist and hold a List<object>. Otherwise the dictionary indexer or the
            // cast throws.
            this.CraftSummaryDataList = CraftSummaryData.ParseFromJsonArray( ( List<object> ) json[ "craft_summary_data_list" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "craft_summary_data_list", CraftSummaryData.ToJsonArray( this.CraftSummaryDataList ) ) ;
        }
    }
}
