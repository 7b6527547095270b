/*
 * Holds a Unity-serialized list of asset information entries, hidden from the Inspector.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jp.co.zenvelia.resman.res {

	public class AllAssetInformations : ScriptableObject {
		
		[HideInInspector]
		public List<AssetInformation> assetInformations = new List<AssetInformation>();

		public AllAssetInformations () {

		}
	}
}
