using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiUserFollowRegisterRequest
    //. Swift protocol QCraftWebApiUserFollowRegisterRequest
    //
    // ユーザーフォロー登録 API のリクエストデータを格納するクラス
    //
    public class QCraftWebApiUserFollowRegisterRequest : WebApiRequest
    {
        //. Swift var target_user_id: Int { get set }
        public int
        TargetUserId { get; set; }

        public
        QCraftWebApiUserFollowRegisterRequest()
            : base()
        {
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "target_user_id", this.TargetUserId ) ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            this.TargetUserId = ( int ) ( long ) ( json[ "target_user_id" ] ) ;
            return true ;
        }
    }
}
