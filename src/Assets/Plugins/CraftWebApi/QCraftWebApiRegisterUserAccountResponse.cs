using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiRegisterUserAccountResponse
    //. Swift protocol QCraftWebApiRegisterUserAccountResponse
    //
    // ユーザーアカウント登録 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiRegisterUserAccountResponse : WebApiResponse
    {
        //. Swift var user_id: Int { get set }
        public int
        UserID { get; set; }
        //. Swift var uuid: String { get set }
        public string
        UUID { get; set; }
        //. Swift var display_id: String { get set }
        public string
        DisplayID { get; set; }

        public
        QCraftWebApiRegisterUserAccountResponse()
            : base()
        {
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            this.UserID = ( int ) ( long ) ( json[ "user_id" ] ) ;
            this.UUID = ( string ) ( json[ "uuid" ] ) ;
            this.DisplayID = ( string ) ( json[ "display_id" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "user_id", this.UserID ) ;
            target.Add( "uuid", this.UUID ) ;
            target.Add( "display_id", this.DisplayID ) ;
        }
    }
}
