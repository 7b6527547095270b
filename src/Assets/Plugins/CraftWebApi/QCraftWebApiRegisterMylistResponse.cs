using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiRegisterMylistResponse
    //. Swift protocol QCraftWebApiRegisterMylistResponse
    //
    // マイリスト登録 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiRegisterMylistResponse : WebApiResponse
    {
        public
        QCraftWebApiRegisterMylistResponse()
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

            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
        }
    }
}
