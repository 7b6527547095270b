using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiAuthUserAccountRequest
    //. Swift protocol QCraftWebApiAuthUserAccountRequest
    //
    // ユーザーアカウント認証 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiAuthUserAccountRequest : WebApiRequest
    {
        //. Swift var uuid: String { get set }
        public string
        UUID { get; set; }

        public
        QCraftWebApiAuthUserAccountRequest()
            : base()
        {
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "uuid", this.UUID ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.UUID = ( string ) ( json[ "uuid" ] ) ;
            return true ;
        }
    }
}
