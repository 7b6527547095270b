using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiUserFollowTimelineResponse
    //. Swift protocol QCraftWebApiUserFollowTimelineResponse
    //
    // フォロー作者の作品取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiUserFollowTimelineResponse : QCraftWebApiCraftListResponse
    {
    }
}
