/*
 * Holds the result of the /admin/reported call: a list of summary records read from a parsed JSON
 * dictionary, which ToJSON can write back out. ParseFromJSON lets the base class read the shared
 * fields. It replaces the list only when the reported error code is OK. The nested Data type maps
 * one summary record field by field. Its static helpers convert whole lists in order for both
 * ParseFromJSON and ToJSON.
 */
using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiAdminReportedResponse
    //. Swift protocol QCraftWebApiAdminReportedResponse
    //
    // 通報済み作品取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiAdminReportedResponse : WebApiResponse
    {
        //. Swift var craft_summary_data_list: [ CraftSummaryData ] { get set }
        public List<QCraftWebApiAdminReportedResponse.Data>
        CraftSummaryDataList { get; set; }

        public
        QCraftWebApiAdminReportedResponse()
            : base()
        {
            // Beginning with an empty list lets callers iterate CraftSummaryDataList right after
            // construction, even if an error reply skips parsing.
            this.CraftSummaryDataList = new List<QCraftWebApiAdminReportedResponse.Data>() ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            // An error reply is still a successful parse, so this returns true. The list keeps its
            // earlier contents (empty when fresh), and craft_summary_data_list is not looked up.
            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            // The value must be a JSON array. A missing key throws KeyNotFoundException, and a
            // non-list value throws InvalidCastException. The parsed list replaces the old one
            // rather than extending it.
            this.CraftSummaryDataList = QCraftWebApiAdminReportedResponse.Data.ParseFromJsonArray( ( List<object> ) json[ "craft_summary_data_list" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            // The records are written as a list of nested dictionaries under
            // craft_summary_data_list. A null list would throw when ToJsonArray iterates it.
            target.Add( "craft_summary_data_list", QCraftWebApiAdminReportedResponse.Data.ToJsonArray( this.CraftSummaryDataList ) ) ;
        }

        //. Swift class CraftSummaryData
        public class Data : IJSONDeSerializable, IJSONSerializable
        {
            public
            Data()
            {
            }

            //. Swift func ToJSON() -> NSMutableDictionary
            public virtual void
            ToJSON( Dictionary<string, object> target )
            {
                // Dictionary.Add throws ArgumentException if a key is already present, so each
                // record needs a fresh, empty target.
                target.Add( "craft_id", this.CraftId ) ;
                target.Add( "title", this.Title ) ;
                target.Add( "category_tag_id", this.CategoryTagId ) ;
                target.Add( "created_at", this.CreatedAt ) ;
                target.Add( "played_count", this.PlayedCount ) ;
                target.Add( "cleared_count", this.ClearedCount ) ;
                target.Add( "mylist_count", this.MylistCount ) ;
                target.Add( "thumbsup_count", this.ThumbsupCount ) ;
                target.Add( "star_aggregated", this.StarAggregated ) ;
                target.Add( "clear_flag", this.ClearFlag ) ;
                target.Add( "release_state", this.ReleaseState ) ;
            }

            //. Swift func ParseFromJSON( json: NSDictionary ) -> Bool
            public virtual bool
            ParseFromJSON( Dictionary<string, object> json )
            {
                // Each integer is unboxed as long and then narrowed to int; unboxing straight to
                // int would throw InvalidCastException. A missing key throws KeyNotFoundException.
                this.CraftId        = ( int )    ( long ) ( json[ "craft_id"         ] ) ;
                this.Title          = ( string ) ( json[ "title"             ] ) ;
                this.CategoryTagId  = ( int )    ( long ) ( json[ "category_tag_id" ] ) ;
                this.CreatedAt      = ( string ) ( json[ "created_at"        ] ) ;
                this.PlayedCount    = ( int )    ( long ) ( json[ "played_count"    ] ) ;
                this.ClearedCount   = ( int )    ( long ) ( json[ "cleared_count"   ] ) ;
                this.MylistCount    = ( int )    ( long ) ( json[ "mylist_count"    ] ) ;
                this.ThumbsupCount  = ( int )    ( long ) ( json[ "thumbsup_count"  ] ) ;
                this.StarAggregated = ( int )    ( long ) ( json[ "star_aggregated" ] ) ;
                // Unboxing clear_flag throws if it is null or not a bool, while the two string
                // fields accept null.
                this.ClearFlag      = ( bool )              ( json[ "clear_flag"       ] ) ;
                this.ReleaseState   = ( int )    ( long ) ( json[ "release_state"   ] ) ;
                return true ;
            }

            public int
            CraftId { get; set; }
            public string
            Title { get; set; }
            public int
            CategoryTagId { get; set; }
            public string
            CreatedAt { get; set; }
            public int
            PlayedCount { get; set; }
            public int
            ClearedCount { get; set; }
            public int
            MylistCount { get; set; }
            public int
            ThumbsupCount { get; set; }
            public int
            StarAggregated { get; set; }
            public bool
            ClearFlag { get; set; }
            public int
            ReleaseState { get; set; }

            //. Swift class func ToJsonArray( src: [ CraftSummaryData ] ) -> [ NSMutableDictionary ]
            public static List<Dictionary<string, object>>
            ToJsonArray( List<Data> src )
            {
                // List order is kept. For example, two records produce two dictionaries in the
                // same order, and an empty list produces an empty list.
                var newArray = new List<Dictionary<string, object>>() ;
                foreach ( var one in src )
                {
                    var d1 = new Dictionary<string, object>() ;
                    one.ToJSON( d1 ) ;
                    newArray.Add( d1 ) ;
                }
                return newArray ;
            }

            //. Swift class func ParseFromJsonArray( jsonArray: NSArray ) -> [ CraftSummaryData ]
            public static List<Data>
            ParseFromJsonArray( List<object> jsonArray )
            {
                var newArray = new List<Data>() ;
                foreach ( var one in jsonArray )
                {
                    // An element that is not a JSON object throws InvalidCastException. Each
                    // element is parsed into a new Data, in array order.
                    var d2 = ( Dictionary< string, object > ) one ;
                    var newData = new Data() ;
                    newData.ParseFromJSON( d2 ) ;
                    newArray.Add( newData ) ;
                }
                return newArray ;
            }
        }
    }
}
