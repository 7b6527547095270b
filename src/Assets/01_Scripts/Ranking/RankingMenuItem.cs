/*
 * Marks one tab of the ranking menu as current and, on press, shows an interstitial ad before
 * switching RankingManager to this tab's state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft
{
	public class RankingMenuItem : MonoBehaviour
	{
		// ------------------------------------------------ Inspector attached field

		[SerializeField] private Image		currentImage;	//currentラインオブジェクト

		[SerializeField] private Button		button;

		[SerializeField] private RankingManager.RANKING_STATE		state;			//ステート
	
	
		public void SetCurrent(RankingManager.RANKING_STATE currentState)
		{
			bool	current	= state == currentState;

			// 検索結果が出ている時は検索を光らせる
			if(state == RankingManager.RANKING_STATE.SEARCH
				&& currentState == RankingManager.RANKING_STATE.SEARCH_LIST)
			{
				current		= true;
			}

			currentImage.gameObject.SetActive(current);
			// The current tab's button is disabled, so pressing it cannot reload that tab; SEARCH
			// stays highlighted while SEARCH_LIST results show.
			button.enabled		= !current;
		}
	
		// ボタンが押されたとき
		public void OnPress()
		{
			MainMenuListAdLayer.Instance.ShowInterstitialAd();
			RankingManager.OnPressMenuItem(state);
		}
	}
}
