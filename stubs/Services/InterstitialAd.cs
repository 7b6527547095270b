// Stand-in for the LANVIVIA ad SDK's interstitial (full-screen) ad. Show() shows it once it has loaded; ShowCount counts
// the times it was shown. Nothing is drawn.
namespace jp.co.lanvivia.ad
{
	public class InterstitialAd : AdBase
	{
		public int ShowCount { get; private set; }

		private bool m_IsShowRequested = false;

		public void Show()
		{
			if( IsLoaded )
			{
				ShowCount++;
				return;
			}
			m_IsShowRequested = true;
		}

		protected override void OnLoaded()
		{
			if( m_IsShowRequested )
			{
				m_IsShowRequested = false;
				ShowCount++;
			}
		}
	}
}
