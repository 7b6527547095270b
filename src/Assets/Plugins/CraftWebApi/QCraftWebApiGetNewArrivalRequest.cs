using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetNewArrivalRequest
    //. Swift protocol QCraftWebApiGetNewArrivalRequest
    //
    // 新着作品取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetNewArrivalRequest : QCraftWebApiCraftListRequest
    {
    }
}
