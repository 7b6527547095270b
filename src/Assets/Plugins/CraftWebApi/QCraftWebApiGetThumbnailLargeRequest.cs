using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetThumbnailLargeRequest
    //. Swift protocol QCraftWebApiGetThumbnailLargeRequest
    //
    // サムネイル（大）取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetThumbnailLargeRequest : WebApiRequest
    {
        //. Swift var craft_id: Int { get set }
        public int
        CraftID { get; set; }

        public
        QCraftWebApiGetThumbnailLargeRequest()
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
