using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetThumbnailRequest
    //. Swift protocol QCraftWebApiGetThumbnailRequest
    //
    // サムネイル取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetThumbnailRequest : WebApiRequest
    {
        //. Swift var craft_id: Int { get set }
        public int
        CraftID { get; set; }

        public
        QCraftWebApiGetThumbnailRequest()
            : base()
        {
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "craft_id", this.CraftID ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.CraftID = ( int ) ( long ) ( json[ "craft_id" ] ) ;
            return true ;
        }
    }
}
