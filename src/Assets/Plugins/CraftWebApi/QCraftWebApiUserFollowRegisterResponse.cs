using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiUserFollowRegisterResponse
    //. Swift protocol QCraftWebApiUserFollowRegisterResponse
    //
    // ユーザーフォロー登録 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiUserFollowRegisterResponse : WebApiResponse
    {
        public
        QCraftWebApiUserFollowRegisterResponse()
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
