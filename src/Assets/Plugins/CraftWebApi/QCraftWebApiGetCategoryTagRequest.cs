using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetCategoryTagRequest
    //. Swift protocol QCraftWebApiGetCategoryTagRequest
    //
    // カテゴリータグ取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetCategoryTagRequest : WebApiRequest
    {
        public
        QCraftWebApiGetCategoryTagRequest()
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
