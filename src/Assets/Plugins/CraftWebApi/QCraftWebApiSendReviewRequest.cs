using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiSendReviewRequest
    //. Swift protocol QCraftWebApiSendReviewRequest
    //
    // レビュー送信 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiSendReviewRequest : WebApiRequest
    {
        //. Swift var craft_id: Int { get set }
        public int
        CraftID { get; set; }
        //. Swift var star: Int { get set }
        public int
        Star { get; set; }

        public
        QCraftWebApiSendReviewRequest()
            : base()
        {
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "craft_id", this.CraftID ) ;
            target.Add( "star", this.Star ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.CraftID = ( int ) ( long ) ( json[ "craft_id" ] ) ;
            this.Star = ( int ) ( long ) ( json[ "star" ] ) ;
            return true ;
        }
    }
}
