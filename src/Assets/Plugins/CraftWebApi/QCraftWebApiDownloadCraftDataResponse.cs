/*
 * Response for one craft's data download. After the common fields parse with an OK error code,
 * craft_data is loaded into a PartsStorageManager. ToJSON writes it back as a nested dictionary
 * under the same key.
 */
using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiDownloadCraftDataResponse
    //. Swift protocol QCraftWebApiDownloadCraftDataResponse
    //
    // 作品データダウンロード API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiDownloadCraftDataResponse : WebApiResponse
    {
        //. Swift var craft_data: CraftData { get set }
        public PartsStorageManager
        CraftData { get; set; }

        public
        QCraftWebApiDownloadCraftDataResponse()
            : base()
        {
            // Non-null from the start, so ToJSON works even when an error response left the field
            // unread.
            this.CraftData = new PartsStorageManager() ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            // A non-OK code returns true without touching CraftData.
            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            // The value must be a Dictionary<string, object>. Load builds a new object that
            // replaces the empty one.
            this.CraftData = PartsStorageManager.Load( ( Dictionary<string, object> ) json[ "craft_data" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            // The craft data fills its own dictionary and is added as a single nested value rather
            // than merged into target.
            var dCraftData = new Dictionary<string, object>() ;
            this.CraftData.ToJSON( dCraftData ) ;
            target.Add( "craft_data", dCraftData ) ;
        }
    }
}
