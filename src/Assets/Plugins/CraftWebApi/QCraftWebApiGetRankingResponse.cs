using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetRankingResponse
    //. Swift protocol QCraftWebApiGetRankingResponse
    //
    // ランキング取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiGetRankingResponse : QCraftWebApiCraftListResponse
    {
    }
}
