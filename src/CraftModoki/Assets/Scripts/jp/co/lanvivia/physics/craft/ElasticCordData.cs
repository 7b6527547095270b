/*
 * Holds the settings of one elastic cord and converts them to and from a string-keyed dictionary.
 * ConvertJson wraps ToJSON in a fresh dictionary, and the dictionary constructor delegates to
 * ParseFromJSON.
 */
namespace jp.co.lanvivia.physics.craft
{
	public class ElasticCordData
	{
		public ElasticCordData ()
		{
			this.LinkParant = false;
			this.LinkObjectName = string.Empty;
			this.ShrinkValue = 100;
			this.ExtendValue = 100;
			this.LineThick = 1;
		}

		/// <summary>
		/// A null dictionary gives the same defaults as the parameterless constructor, but a
		/// non-null one skips them. Any key the dictionary lacks then leaves that property at its
		/// type default (false, null or 0), not at 100, 100 and 1.
		/// </summary>
		public ElasticCordData (System.Collections.Generic.Dictionary<string, object> _json)
		{
			if (_json == null)
			{
				this.LinkParant = false;
				this.LinkObjectName = string.Empty;
				this.ShrinkValue = 100;
				this.ExtendValue = 100;
				this.LineThick = 1;
				return;
			}
			this.ParseFromJSON(_json);
		}

		public bool LinkParant { get; set; }
		public string LinkObjectName { get; set; }
		public int ExtendValue { get; set; }
		public int ShrinkValue { get; set; }
		public int LineThick { get; set; }

		public void ToJSON( System.Collections.Generic.Dictionary<string,object> _target )
		{
			_target.Add( "elastic_link_parant", this.LinkParant );
			_target.Add( "elastic_link_object", this.LinkObjectName );
			// Integers are boxed as long so that the (long) unboxing in ParseFromJSON accepts a
			// dictionary from ConvertJson directly.
			_target.Add( "elastic_shrink_value", (long)this.ShrinkValue );
			_target.Add( "elastic_extend_value", (long)this.ExtendValue );
			_target.Add( "elastic_line_thick", (long)this.LineThick );
		}


		/// <summary>
		/// Reads only the keys that are present, so a partial dictionary overwrites just those
		/// properties.
		/// </summary>
		public void ParseFromJSON( System.Collections.Generic.Dictionary<string,object> _json )
		{
			if (_json.ContainsKey ("elastic_link_parant"))
			{
				this.LinkParant = (bool)_json ["elastic_link_parant"];
			}
			if (_json.ContainsKey ("elastic_link_object"))
			{
				this.LinkObjectName = (string)_json ["elastic_link_object"];
			}
			if (_json.ContainsKey ("elastic_shrink_value"))
			{
				this.ShrinkValue = (int)(long)_json ["elastic_shrink_value"];
			}
			if (_json.ContainsKey ("elastic_extend_value"))
			{
				this.ExtendValue = (int)(long)_json ["elastic_extend_value"];
			}
			if (_json.ContainsKey ("elastic_line_thick"))
			{
				this.LineThick = (int)(long)_json ["elastic_line_thick"];
			}
		}

		public System.Collections.Generic.Dictionary<string,object> ConvertJson()
		{
			System.Collections.Generic.Dictionary<string,object> retDic = new System.Collections.Generic.Dictionary<string,object> ();
			this.ToJSON (retDic);
			return retDic;
		}
	}
}
