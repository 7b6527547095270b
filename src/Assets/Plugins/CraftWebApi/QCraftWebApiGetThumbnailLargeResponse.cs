using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiGetThumbnailLargeResponse
    //. Swift protocol QCraftWebApiGetThumbnailLargeResponse
    //
    // サムネイル（大）取得 API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiGetThumbnailLargeResponse : WebApiResponse
    {
        //. Swift var thumbnail: Thumbnail { get set }
        public ThumbnailData
        Thumbnail { get; set; }

        public
        QCraftWebApiGetThumbnailLargeResponse()
            : base()
        {
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            this.Thumbnail = ThumbnailData.Load( ( Dictionary<string, object> ) json[ "thumbnail" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target )
        {
            target.Add( "thumbnail", ( this.Thumbnail == null ) ? null : this.Thumbnail.Save() ) ;
        }
    }
}
