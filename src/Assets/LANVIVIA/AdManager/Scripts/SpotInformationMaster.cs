/*
 * Asset holding every SpotInformation in one editable list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jp.co.lanvivia.ad
{
	public class SpotInformationMaster : ScriptableObject
	{
		public List<SpotInformation> spotList;
	}
}
