using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiCraftListRequest
    //. Swift protocol QCraftWebApiCraftListRequest
    //
    // 作品一覧取得 API(注目・新着・ランキング・フォロー作者・検索)のリクエストデータを格納するクラス
    //
    public abstract class QCraftWebApiCraftListRequest : WebApiRequest
    {
        //. Swift var offset: Int { get set }
        public int
        Offset { get; set; }
        //. Swift var limit: Int { get set }
        public int
        Limit { get; set; }
        //. Swift var origine_time: Int { get set }
        public long
        OrigineTime { get; set; }
        //. Swift var sort: Sort { get set }
        public SortData
        Sort { get; set; }

        public
        QCraftWebApiCraftListRequest()
            : base()
        {
            this.Sort = new SortData() ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "offset", this.Offset ) ;
            target.Add( "limit", this.Limit ) ;
            target.Add( "origine_time", this.OrigineTime ) ;
            var dSort = new Dictionary<string, object>() ;
            this.Sort.ToJSON( dSort ) ;
            target.Add( "sort", dSort ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.Offset = ( int ) ( long ) ( json[ "offset" ] ) ;
            this.Limit = ( int ) ( long ) ( json[ "limit" ] ) ;
            this.OrigineTime = ( long ) ( json[ "origine_time" ] ) ;
            this.Sort = new SortData() ;
            this.Sort.ParseFromJSON( ( Dictionary<string, object> ) json[ "sort" ] ) ;
            return true ;
        }
    }
}
