using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetRankingRequest
    //. Swift protocol QCraftWebApiGetRankingRequest
    //
    // ランキング取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetRankingRequest : QCraftWebApiCraftListRequest
    {
    }
}
