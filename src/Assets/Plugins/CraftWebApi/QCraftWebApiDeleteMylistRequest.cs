using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiDeleteMylistRequest
    //. Swift protocol QCraftWebApiDeleteMylistRequest
    //
    // マイリスト削除 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiDeleteMylistRequest : WebApiRequest
    {
        //. Swift var craft_id_list: [ Int ] { get set }
        public List<int>
        CraftIDList { get; set; }

        public
        QCraftWebApiDeleteMylistRequest()
            : base()
        {
            this.CraftIDList = new List<int>() ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "craft_id_list", this.CraftIDList ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.CraftIDList = ( ( List<object> ) json[ "craft_id_list" ] ).ConvertAll( _o => ( int ) ( long ) _o ) ;
            return true ;
        }
    }
}
