/*
 * Holds one spot's identifier, its ad entries, a float list and a useLottery flag.
 */
using UnityEngine;
using System.Collections.Generic;

namespace jp.co.lanvivia.ad
{
	public class SpotInformation : ScriptableObject
	{
		public string identifier = string.Empty;
		public bool useLottery;

		public List<AdInformation> ads = new List<AdInformation>();
		public List<float> probabilityTable = new List<float>();
	}
}
