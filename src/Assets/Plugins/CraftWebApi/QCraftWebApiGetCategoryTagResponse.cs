/*
 * Response holding the category tag list. It is filled from tag_data_list only when the common
 * fields parse and the error code is OK, and ToJSON writes it back under the same key.
 */
using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetCategoryTagResponse
    //. Swift protocol QCraftWebApiGetCategoryTagResponse
    //
    // カテゴリータグ取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiGetCategoryTagResponse : WebApiResponse
    {
        //. Swift var tag_data_list: [ TagData ] { get set }
        public List<CategoryTagData>
        TagDataList { get; set; }

        public
        QCraftWebApiGetCategoryTagResponse()
            : base()
        {
            // An empty list rather than null, so readers and ToJSON work when the read is skipped.
            this.TagDataList = new List<CategoryTagData>() ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            // An error response parses successfully but leaves TagDataList as it was.
            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            // Requires tag_data_list to hold a List<object>. A missing key or another type throws.
            this.TagDataList = CategoryTagData.ParseFromJsonArray( ( List<object> ) json[ "tag_data_list" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "tag_data_list", CategoryTagData.ToJsonArray( this.TagDataList ) ) ;
        }
    }
}
