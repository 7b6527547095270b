// Stand-in for the push-messaging plug-in's wrapper jp.co.lanvivia.physics.messaging.MessagingManager. There is no
// push service to register with, so the setup reports failure (OnSetupResult(false)) and messaging stays disabled.
using System;
using UnityEngine;

namespace jp.co.lanvivia.physics.messaging
{
	public class MessagingManager
	{
		private static MessagingManager s_Instance;

		public static MessagingManager Instance
		{
			get
			{
				if( s_Instance == null )
				{
					s_Instance = new MessagingManager();
				}
				return s_Instance;
			}
		}

		/// <summary>
		/// セットアップの結果(成功したか)
		/// </summary>
		public event Action<bool> OnSetupResult;

		public void SetupMessaging( string _appId, bool _isDebug )
		{
			Debug.Log( "[Messaging] Setup " + _appId + ": no push service" );
			if( OnSetupResult != null )
			{
				OnSetupResult( false );
			}
		}

		public void SetEnable( bool _enable )
		{
		}
	}
}
