/*
 * Builds CautionText, which maps each entry's group text to that group's caution lines sorted by
 * Index, from the "entry" elements of an XML document. InitTransferCautionString passes each entry
 * to Parse in document order. Parse keeps the open group's name and list in the prevGourp and list
 * fields, and stores the list in CautionText when the group changes. InitTransferCautionString
 * stores the last group after the loop. Entries of one group must be adjacent, because a group
 * name reaching Dictionary.Add a second time makes it throw.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

	public class CautionString
	{
		public int Index{get; set;}
		public string StringColor {get;set;}
		public Dictionary<string,string> String{get; set;}

		public CautionString(){
			String = new Dictionary<string, string>();
		}
	}

	public class SavedataTransferCaution
	{
		public const		string	TITLE_KEY	= "99";
		public const		string	CHECK_KEY	= "88";

		private static SavedataTransferCaution 	ms_Instance = null;

		/// <summary>
		/// Name of the group being collected. It stays empty until the first entry, which is how
		/// Parse knows to create the first list.
		/// </summary>
		private string prevGourp = string.Empty;

		public Dictionary<string,List<CautionString>>	CautionText = new Dictionary<string, List<CautionString>>();

		private List<CautionString> list;

		public SavedataTransferCaution(){
			
		}

		public static SavedataTransferCaution GetInstance()
		{
			if(ms_Instance == null)
				ms_Instance = new SavedataTransferCaution();
			return ms_Instance;
		}

		public void InitTransferCautionString(XmlDocument _xmlDocument)
		{
			// This local shadows the field and only takes Parse's return value, the last entry's
			// group, which keys the final list. At least one entry is needed, since only Parse
			// creates list.
			string prevGourp = string.Empty;
			XmlNodeList nodeList = _xmlDocument.GetElementsByTagName("entry");
			foreach(XmlNode node in nodeList)
			{
				prevGourp =	Parse(node);
			}
			// Subtracting Index values sorts ascending, so indexes 3, 1, 2 become 1, 2, 3.
			list.Sort((CautionString a, CautionString b) => {
				return a.Index - b.Index;
			});
			CautionText.Add(prevGourp, list);
		}

		private string Parse(XmlNode _node)
		{
			string group = _node["group"].InnerText;
			string indexKey			= _node["index"].InnerText;
			if( string.IsNullOrEmpty( prevGourp ) )
			{
				list = new List<CautionString>();
				CautionString help = new CautionString();
				help.Index = int.Parse(indexKey);
				help.StringColor = _node["color"].InnerText;
				help.String.Add("ja", _node["ja"].InnerText);
				help.String.Add("en", _node["en"].InnerText);
				list.Add(help);
				prevGourp = group;
			}
			else if (prevGourp.Equals(group) == false)
			{
				list.Sort((CautionString a, CautionString b) => {
					return a.Index - b.Index;
				});
				CautionText.Add(prevGourp, list);
				list = new List<CautionString>();
				CautionString help = new CautionString();
				help.Index = int.Parse(indexKey);
				help.StringColor = _node["color"].InnerText;
				help.String.Add("ja", _node["ja"].InnerText);
				help.String.Add("en", _node["en"].InnerText);
				list.Add(help);
				prevGourp = group;
			}
			else
			{
				CautionString help = new CautionString();
				help.Index = int.Parse(indexKey);
				help.StringColor = _node["color"].InnerText;
				help.String.Add("ja", _node["ja"].InnerText);
				help.String.Add("en", _node["en"].InnerText);
				list.Add(help);
				prevGourp = group;
			}
			return prevGourp;
		}

	}
