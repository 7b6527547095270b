using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiSendPlayDataRequest
    //. Swift protocol QCraftWebApiSendPlayDataRequest
    //
    // プレイデータ送信 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiSendPlayDataRequest : WebApiRequest
    {
        //. Swift var craft_id: Int { get set }
        public int
        CraftID { get; set; }
        //. Swift var play_data: PlayData { get set }
        public PlayData
        PlayData { get; set; }

        public
        QCraftWebApiSendPlayDataRequest()
            : base()
        {
            this.PlayData = new PlayData() ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "craft_id", this.CraftID ) ;
            var dPlayData = new Dictionary<string, object>() ;
            this.PlayData.ToJSON( dPlayData ) ;
            target.Add( "play_data", dPlayData ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.CraftID = ( int ) ( long ) ( json[ "craft_id" ] ) ;
            this.PlayData = new PlayData() ;
            this.PlayData.ParseFromJSON( ( Dictionary<string, object> ) json[ "play_data" ] ) ;
            return true ;
        }
    }
}
