using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiAuthUserAccountResponse
    //. Swift protocol QCraftWebApiAuthUserAccountResponse
    //
    // ユーザーアカウント認証 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiAuthUserAccountResponse : WebApiResponse
    {
        //. Swift var user_id: Int { get set }
        public int
        UserID { get; set; }
        //. Swift var display_id: String { get set }
        public string
        DisplayID { get; set; }

        public
        QCraftWebApiAuthUserAccountResponse()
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
            this.DisplayID = ( string ) ( json[ "display_id" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "user_id", this.UserID ) ;
            target.Add( "display_id", this.DisplayID ) ;
        }
    }
}
