using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiUserFollowTimelineRequest
    //. Swift protocol QCraftWebApiUserFollowTimelineRequest
    //
    // フォロー作者の作品取得 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiUserFollowTimelineRequest : QCraftWebApiCraftListRequest
    {
    }
}
