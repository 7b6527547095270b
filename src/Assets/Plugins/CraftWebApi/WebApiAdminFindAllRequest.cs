using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiAdminFindAllRequest
    //. Swift protocol QCraftWebApiAdminFindAllRequest
    //
    // 作品全取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiAdminFindAllRequest : WebApiRequest
    {
        //. Swift var offset: Int { get set }
        public
        int Offset { get; set; }
        //. Swift var limit: Int { get set }
        public
        int Limit { get; set; }
        //. Swift var sort: Sort { get set }
        public QCraftWebApiAdminFindAllRequest.Sort
        SortData { get; set; }
        //. Swift var origin_time: Int { get set }
        public
        long OrigineTime { get; set; }
        //. Swift var current_list_size: Int { get set }
        public
        int CurrentListSize { get; set; }

        public
        QCraftWebApiAdminFindAllRequest()
            : base()
        {
            // SortData must not be null, because ToJSON calls into it without a check.
            this.SortData = new QCraftWebApiAdminFindAllRequest.Sort() ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            // Each key is added once. A target that already holds one of these keys makes Add
            // throw.
            target.Add( "offset", this.Offset ) ;
            target.Add( "limit", this.Limit ) ;
            // The sort settings travel as a nested object under "sort".
            var d0 = new Dictionary<string, object>() ;
            this.SortData.ToJSON( d0 ) ;
            target.Add( "sort", d0 ) ;
            // The wire key is spelled "origine_time" here and in ParseFromJSON. Renaming one side
            // alone breaks the round trip.
            target.Add( "origine_time", this.OrigineTime ) ;
            target.Add( "current_list_size", this.CurrentListSize ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            // Integer fields come boxed as long and are narrowed to int after unboxing. Values
            // outside the int range wrap.
            this.Offset = ( int ) ( long ) ( json[ "offset" ] ) ;
            this.Limit = ( int ) ( long ) ( json[ "limit" ] ) ;
            this.SortData = new QCraftWebApiAdminFindAllRequest.Sort() ;
            this.SortData.ParseFromJSON( ( Dictionary<string, object> ) json[ "sort" ] ) ;
            // OrigineTime is unboxed straight to long and keeps the full 64-bit range.
            this.OrigineTime = ( long ) ( json[ "origine_time" ] ) ;
            this.CurrentListSize = ( int ) ( long ) ( json[ "current_list_size" ] ) ;
            // Always true. A missing key or a value of the wrong type throws instead.
            return true ;
        }

        //. Swift class Sort
        public class Sort : IJSONDeSerializable, IJSONSerializable
        {
            public
            Sort()
            {
            }

            //. Swift func ToJSON() -> NSMutableDictionary
            public virtual void
            ToJSON( Dictionary<string, object> target )
            {
                target.Add( "target_id", this.TargetId ) ;
                target.Add( "order", this.Order ) ;
            }

            //. Swift func ParseFromJSON( json: NSDictionary ) -> Bool
            public virtual bool
            ParseFromJSON( Dictionary<string, object> json )
            {
                // This uses the same long-then-int unboxing as the outer request.
                this.TargetId = ( int ) ( long ) ( json[ "target_id" ] ) ;
                this.Order = ( int ) ( long ) ( json[ "order" ] ) ;
                return true ;
            }

            //. Swift var target_id: Int
            public int
            TargetId { get; set; }
            //. Swift var order: Int
            public int
            Order { get; set; }

            //. Swift class func ToJsonArray( src: [ Sort ] ) -> [ NSMutableDictionary ]
            public static List<Dictionary<string, object>>
            ToJsonArray( List<Sort> src )
            {
                var newArray = new List<Dictionary<string, object>>() ;
                // The order of src is kept, and an empty list gives an empty array.
                foreach ( var one in src )
                {
                    var d1 = new Dictionary<string, object>() ;
                    one.ToJSON( d1 ) ;
                    newArray.Add( d1 ) ;
                }
                return newArray ;
            }

            //. Swift class func ParseFromJsonArray( jsonArray: NSArray ) -> [ Sort ]
            public static List<Sort>
            ParseFromJsonArray( List<object> jsonArray )
            {
                var newArray = new List<Sort>() ;
                foreach ( var one in jsonArray )
                {
                    // Each element must be a string-keyed dictionary, or the cast throws.
                    var d2 = ( Dictionary< string, object > ) one ;
                    var newData = new Sort() ;
                    newData.ParseFromJSON( d2 ) ;
                    newArray.Add( newData ) ;
                }
                return newArray ;
            }
        }
    }
}
