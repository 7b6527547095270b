using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiRegisterUserAccountRequest
    //. Swift protocol QCraftWebApiRegisterUserAccountRequest
    //
    // ユーザーアカウント登録 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiRegisterUserAccountRequest : WebApiRequest
    {
        public
        QCraftWebApiRegisterUserAccountRequest()
            : base()
        {
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            return true ;
        }
    }
}
