/*
 * Response carrying craft detail entries. They are read from craft_detail_data_list after the
 * common fields parse with an OK error code, and ToJSON serialises them back through
 * CraftDetailData.ToJsonArray.
 */
using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetCraftDetailDataResponse
    //. Swift protocol QCraftWebApiGetCraftDetailDataResponse
    //
    // 作品詳細取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiGetCraftDetailDataResponse : WebApiResponse
    {
        //. Swift var craft_detail_data_list: [ CraftDetailData ] { get set }
        public List<CraftDetailData>
        CraftDetailDataList { get; set; }

        public
        QCraftWebApiGetCraftDetailDataResponse()
            : base()
        {
            // Empty rather than null, so an error response still leaves a usable list.
            this.CraftDetailDataList = new List<CraftDetailData>() ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            // A failure in the common fields ends the parse with false.
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            // A non-OK code returns true with the list unchanged.
            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            // Replaces the list with a new one built from the array. The key must be present and
            // hold a List<object>, or the call throws.
            this.CraftDetailDataList = CraftDetailData.ParseFromJsonArray( ( List<object> ) json[ "craft_detail_data_list" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "craft_detail_data_list", CraftDetailData.ToJsonArray( this.CraftDetailDataList ) ) ;
        }
    }
}
