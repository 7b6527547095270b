using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetSearchRequest
    //. Swift protocol QCraftWebApiGetSearchRequest
    //
    // 作品検索 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetSearchRequest : WebApiRequest
    {
        //. Swift var target_id_list: [ Int ] { get set }
        public List<int>
        TargetIDList { get; set; }
        //. Swift var target_list: [ String ] { get set }
        public List<string>
        TargetList { get; set; }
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
        //. Swift var filter_list: [ Filter ] { get set }
        public List<FilterData>
        FilterList { get; set; }

        public
        QCraftWebApiGetSearchRequest()
            : base()
        {
            this.TargetIDList = new List<int>() ;
            this.TargetList = new List<string>() ;
            this.Sort = new SortData() ;
            this.FilterList = new List<FilterData>() ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "target_id_list", this.TargetIDList ) ;
            target.Add( "target_list", this.TargetList ) ;
            target.Add( "offset", this.Offset ) ;
            target.Add( "limit", this.Limit ) ;
            target.Add( "origine_time", this.OrigineTime ) ;
            var dSort = new Dictionary<string, object>() ;
            this.Sort.ToJSON( dSort ) ;
            target.Add( "sort", dSort ) ;
            target.Add( "filter_list", FilterData.ToJsonArray( this.FilterList ) ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.TargetIDList = ( ( List<object> ) json[ "target_id_list" ] ).ConvertAll( _o => ( int ) ( long ) _o ) ;
            this.TargetList = ( ( List<object> ) json[ "target_list" ] ).ConvertAll( _o => ( string ) _o ) ;
            this.Offset = ( int ) ( long ) ( json[ "offset" ] ) ;
            this.Limit = ( int ) ( long ) ( json[ "limit" ] ) ;
            this.OrigineTime = ( long ) ( json[ "origine_time" ] ) ;
            this.Sort = new SortData() ;
            this.Sort.ParseFromJSON( ( Dictionary<string, object> ) json[ "sort" ] ) ;
            this.FilterList = FilterData.ParseFromJsonArray( ( List<object> ) json[ "filter_list" ] ) ;
            return true ;
        }
    }
}
