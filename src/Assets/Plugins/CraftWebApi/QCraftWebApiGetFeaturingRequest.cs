using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetFeaturingRequest
    //. Swift protocol QCraftWebApiGetFeaturingRequest
    //
    // 注目作品取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiGetFeaturingRequest : QCraftWebApiCraftListRequest
    {
    }
}
