/*
 * Declares an attribute that derives from Unity's PropertyAttribute and carries no data.
 */
using UnityEngine; 

namespace jp.co.zenvelia.attribute {

	public class ReadonlyOnInspector : PropertyAttribute {

		public ReadonlyOnInspector() { 
		}
    }
}
