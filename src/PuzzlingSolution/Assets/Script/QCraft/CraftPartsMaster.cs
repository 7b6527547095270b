/*
 * Asset holding parts information grouped into categories. Category is Serializable, so Unity
 * saves the nested lists inside the asset.
 */
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.qcraft
{
	/// <summary>
	/// クラフトパーツの一覧(カテゴリごと)
	/// </summary>
	public class CraftPartsMaster : ScriptableObject
	{
		[System.Serializable]
		public class Category
		{
			public List<CraftPartsInformation> partsInformations = new List<CraftPartsInformation>();
		}

		public List<Category> categories = new List<Category>();
	}
}
