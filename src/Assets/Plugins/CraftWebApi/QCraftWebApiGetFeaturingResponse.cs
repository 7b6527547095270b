using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetFeaturingResponse
    //. Swift protocol QCraftWebApiGetFeaturingResponse
    //
    // 注目作品取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiGetFeaturingResponse : QCraftWebApiCraftListResponse
    {
    }
}
