using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetSearchRequest
    //. Swift protocol QCraftWebApiGetSearchRequest
    //
    // 作品検索 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetSearchRequest : QCraftWebApiCraftListRequest
    {
        //. Swift var target_id_list: [ Int ] { get set }
        public List<int>
        TargetIDList { get; set; }
        //. Swift var target_list: [ String ] { get set }
        public List<string>
        TargetList { get; set; }
        //. Swift var filter_list: [ Filter ] { get set }
        public List<FilterData>
        FilterList { get; set; }

        public
        QCraftWebApiGetSearchRequest()
            : base()
        {
            this.TargetIDList = new List<int>() ;
            this.TargetList = new List<string>() ;
            this.FilterList = new List<FilterData>() ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            base.ToJSON( target ) ;
            target.Add( "target_id_list", this.TargetIDList ) ;
            target.Add( "target_list", this.TargetList ) ;
            target.Add( "filter_list", FilterData.ToJsonArray( this.FilterList ) ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            base.ParseFromJSON( json ) ;
            this.TargetIDList = ( ( List<object> ) json[ "target_id_list" ] ).ConvertAll( _o => ( int ) ( long ) _o ) ;
            this.TargetList = ( ( List<object> ) json[ "target_list" ] ).ConvertAll( _o => ( string ) _o ) ;
            this.FilterList = FilterData.ParseFromJsonArray( ( List<object> ) json[ "filter_list" ] ) ;
            return true ;
        }
    }
}
