/*
 * Holds the result of the /admin/reject call: one slot record read from a parsed JSON dictionary
 * and writable back to one. ParseFromJSON lets the base class read the shared fields first. It
 * parses the record only for an OK error code. The nested Data type does the field-by-field
 * mapping, and its list helpers repeat that mapping per element.
 */
using System.Collections.Generic ;


namespace jp.co.lanvivia.physics.craft.webapi
{
    //. C# クラス QCraftWebApiAdminRejectResponse
    //. Swift protocol QCraftWebApiAdminRejectResponse
    //
    // 作品差し戻し API のレスポンスデータを格納するクラス
    //
    public class QCraftWebApiAdminRejectResponse : WebApiResponse
    {
        //. Swift var craft_slot_data: CraftSlotData { get set }
        public QCraftWebApiAdminRejectResponse.Data
        CraftSlotData { get; set; }

        public
        QCraftWebApiAdminRejectResponse()
            : base()
        {
            // Starting with an empty record means CraftSlotData is not null even when an error
            // reply skips parsing.
            this.CraftSlotData = new QCraftWebApiAdminRejectResponse.Data() ;
        }

        //. Swift func ParseFromJSON( json: NSMutableDictionary ) -> Bool
        public override bool
        ParseFromJSON( Dictionary<string, object> json )
        {
            if ( ! base.ParseFromJSON( json ) )
            {
                return false ;
            }

            // An error reply still counts as parsed and returns true. The body need not carry
            // craft_slot_data, and the current record is left untouched.
            if ( GetLastErrorCode() != QCraftWebApiErrorCode.OK )
            {
                return true ;
            }

            this.CraftSlotData = new QCraftWebApiAdminRejectResponse.Data() ;
            // The cast expects craft_slot_data to be a JSON object. A missing key throws
            // KeyNotFoundException, and a value of another type throws InvalidCastException.
            this.CraftSlotData.ParseFromJSON( ( Dictionary<string, object> ) json[ "craft_slot_data" ] ) ;
            return true ;
        }

        //. Swift func ToJSON() -> NSMutableDictionary
        public override void
        ToJSON( Dictionary<string, object> target  )
        {
            var d1 = new Dictionary<string, object>() ;
            // The record is written into its own dictionary so that it appears as one nested
            // object under craft_slot_data.
            this.CraftSlotData.ToJSON( d1 ) ;
            target.Add( "craft_slot_data", d1 ) ;
        }

        //. Swift class CraftSlotData
        public class Data : IJSONDeSerializable, IJSONSerializable
        {
            public
            Data()
            {
            }

            //. Swift func ToJSON() -> NSMutableDictionary
            public virtual void
            ToJSON( Dictionary<string, object> target )
            {
                // Add throws ArgumentException on a key that is already present, so target must be
                // an empty dictionary.
                target.Add( "craft_id", this.CraftId ) ;
                target.Add( "slot_no", this.SlotNo ) ;
                target.Add( "app_version", this.AppVersion ) ;
                target.Add( "created_at", this.CreatedAt ) ;
                target.Add( "clear_flag", this.ClearFlag ) ;
                target.Add( "public_flag", this.PublicFlag ) ;
                target.Add( "title", this.Title ) ;
                target.Add( "category_tag_id", this.CategoryTagId ) ;
                target.Add( "description", this.Description ) ;
            }

            //. Swift func ParseFromJSON( json: NSDictionary ) -> Bool
            public virtual bool
            ParseFromJSON( Dictionary<string, object> json )
            {
                // Integers are unboxed as long before being narrowed to int, since unboxing a
                // boxed long directly to int throws InvalidCastException.
                this.CraftId = ( int ) ( long ) ( json[ "craft_id" ] ) ;
                this.SlotNo = ( int ) ( long ) ( json[ "slot_no" ] ) ;
                this.AppVersion = ( int ) ( long ) ( json[ "app_version" ] ) ;
                this.CreatedAt = ( string ) ( json[ "created_at" ] ) ;
                // Both flags throw on unboxing if their value is null or not a bool. The string
                // fields tolerate null.
                this.ClearFlag = ( bool ) ( json[ "clear_flag" ] ) ;
                this.PublicFlag = ( bool ) ( json[ "public_flag" ] ) ;
                this.Title = ( string ) ( json[ "title" ] ) ;
                this.CategoryTagId = ( int ) ( long ) ( json[ "category_tag_id" ] ) ;
                this.Description = ( string ) ( json[ "description" ] ) ;
                return true ;
            }

            public int
            CraftId { get; set; }
            public int
            SlotNo { get; set; }
            public int
            AppVersion { get; set; }
            public string
            CreatedAt { get; set; }
            public bool
            ClearFlag { get; set; }
            public bool
            PublicFlag { get; set; }
            public string
            Title { get; set; }
            public int
            CategoryTagId { get; set; }
            public string
            Description { get; set; }

            //. Swift class func ToJsonArray( src: [ CraftSlotData ] ) -> [ NSMutableDictionary ]
            public static List<Dictionary<string, object>>
            ToJsonArray( List<Data> src )
            {
                // One dictionary is produced per element, keeping list order, and an empty input
                // gives an empty output.
                var newArray = new List<Dictionary<string, object>>() ;
                foreach ( var one in src )
                {
                    var d1 = new Dictionary<string, object>() ;
                    one.ToJSON( d1 ) ;
                    newArray.Add( d1 ) ;
                }
                return newArray ;
            }

            //. Swift class func ParseFromJsonArray( jsonArray: NSArray ) -> [ CraftSlotData ]
            public static List<Data>
            ParseFromJsonArray( List<object> jsonArray )
            {
                var newArray = new List<Data>() ;
                foreach ( var one in jsonArray )
                {
                    // Every element must be a JSON object, otherwise the cast throws
                    // InvalidCastException.
                    var d2 = ( Dictionary< string, object > ) one ;
                    var newData = new Data() ;
                    newData.ParseFromJSON( d2 ) ;
                    newArray.Add( newData ) ;
                }
                return newArray ;
            }
        }
    }
}
