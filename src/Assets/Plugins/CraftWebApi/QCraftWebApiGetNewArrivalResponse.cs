using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetNewArrivalResponse
    //. Swift protocol QCraftWebApiGetNewArrivalResponse
    //
    // 新着作品取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiGetNewArrivalResponse : QCraftWebApiCraftListResponse
    {
    }
}
