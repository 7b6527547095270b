using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiSendReviewResponse
    //. Swift protocol QCraftWebApiSendReviewResponse
    //
    // レビュー送信 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiSendReviewResponse : WebApiResponse
    {
        public
        QCraftWebApiSendReviewResponse()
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
