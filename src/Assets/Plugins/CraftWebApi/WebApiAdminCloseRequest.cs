using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiAdminCloseRequest
    //. Swift protocol QCraftWebApiAdminCloseRequest
    //
    // 作品クローズ API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiAdminCloseRequest : WebApiRequest
    {
        //. Swift var craft_id: Int { get set }
        public
        int CraftId { get; set; }

        public
        QCraftWebApiAdminCloseRequest()
            : base()
        {
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "craft_id", this.CraftId ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.CraftId = ( int ) ( long ) ( json[ "craft_id" ] ) ;
            return true ;
        }
    }
}
