using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiAdminRejectRequest
    //. Swift protocol QCraftWebApiAdminRejectRequest
    //
    // 作品差し戻し API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiAdminRejectRequest : WebApiRequest
    {
        //. Swift var craft_id: Int { get set }
        public
        int CraftId { get; set; }

        public
        QCraftWebApiAdminRejectRequest()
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
