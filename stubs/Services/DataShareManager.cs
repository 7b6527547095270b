// Stand-in for the sharing plug-in's jp.co.zenvelia.share.DataShareManager (the Android share sheet with a picture).
// Nothing is sent: each share is kept in SNSManager.Posts as service "share", with the picture's path.
using UnityEngine;

namespace jp.co.zenvelia.share
{
	public class DataShareManager
	{
		private static DataShareManager s_Instance;

		public static DataShareManager Instance
		{
			get
			{
				if( s_Instance == null )
				{
					s_Instance = new DataShareManager();
				}
				return s_Instance;
			}
		}

		public void SharePictureFile( string _text, string _path )
		{
			SNSManager.Post( "share", _text, null, _path );
		}
	}
}
