using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetSearchResponse
    //. Swift protocol QCraftWebApiGetSearchResponse
    //
    // 作品検索 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiGetSearchResponse : QCraftWebApiCraftListResponse
    {
    }
}
