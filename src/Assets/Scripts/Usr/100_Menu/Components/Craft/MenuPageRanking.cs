/*
 * Shows or hides the ranking page, building it from a prefab on first show if Start found none,
 * and plays the header's Open or Close animation trigger.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
	/// <summary>
	/// メニュー：ページ：ランキング.
	/// </summary>
	public class MenuPageRanking : MenuPageBase
	{
		private Animator m_HeaderAnimator;

		private void Start()
		{
			m_PageParant = transform.FindChild("RankingPage").gameObject;
			
			// ヘッダーアニメーター取得
			m_HeaderAnimator = m_PageParant.transform.FindChild("HeaderArea").GetComponent<Animator>();
		}

		public override void SetViewPage (bool _flag)
		{
			// Sets the view page.
			if (_flag) {
				// PageParentが無かったら生成する
				if (m_PageParant == null) {
					// Runs only when no page exists yet, so the page is built once and then
					// reused.
					var obj = Instantiate(Resources.Load("Prefab/01_Menu/Ranking/RankingPage")) as GameObject;
					obj.GetComponent<RectTransform>().SetParent(GetComponent<RectTransform>());
					// Zero offsets put the page's edges on its anchors inside this object's rect.
					obj.GetComponent<RectTransform>().offsetMax = Vector2.zero;
					obj.GetComponent<RectTransform>().offsetMin = Vector2.zero;
					obj.GetComponent<RectTransform>().localScale = Vector3.one;
					m_PageParant = obj;
				}
				
				m_PageParant.gameObject.SetActive(true);
				
				// ヘッダーアニメーター取得
				if (m_HeaderAnimator == null) {
					m_HeaderAnimator = m_PageParant.transform.FindChild("HeaderArea").GetComponent<Animator>();
				}
			}
			// Runs for hiding too, so the header animator must already have been found by Start or
			// an earlier show.
			m_HeaderAnimator.gameObject.SetActive(_flag);
			m_HeaderAnimator.SetTrigger(_flag ? "Open" : "Close");
		}
	}
}
