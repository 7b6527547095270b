/*
 * A native ad panel. CreateNativeAd creates the ad component through AdManager once, loads it,
 * registers the button object as the click target and subscribes SetContents to the load callback;
 * later calls only reload. SetContents copies the title, description, sponsor text and image into
 * the UI along with a fixed PR label. On destroy the callback is removed and the ad object
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using jp.co.lanvivia.ad;

//iMobileのネイティブ広告スクリプト
public class iMobileListNativeAdScript : NativeAd
{
    /////文言
    [SerializeField]
    private Text m_PR;
	[SerializeField]
	private Text m_Sponcer;
    [SerializeField]
    private Text m_AdTitle;
    [SerializeField]
    private Text m_AdDescription;
    [SerializeField]
	private RawImage m_AdIcon;
	
	[SerializeField]
	private GameObject m_ButtonObject;
	// 広告取得用のコンポーネント
	private UnityNativeAd m_Ad;

	//広告を表示するオブジェクト生成
	public override void CreateNativeAd()
	{
		// AdManagerから広告コンポーネントを作成
		if (m_Ad != null)
		{
			// 広告コンポーネントが作成済みの場合は再読み込みのみ
			m_Ad.Load ();
			return;
		} else
		{
			base.CreateNativeAd ();
			m_Ad = AdManager.Instance.CreateUnityNativeAd ("Craft_QuestionList");
			m_Ad.Load ();
			// Buttonコンポーネントがアタッチされているオブジェクトを指定し、クリック可能な状態にします
			m_Ad.RegisterClickTarget( m_ButtonObject );
			// 広告ロードが完了した際に呼ばれる　SetContentsを呼び出し広告を表示する
			m_Ad.callback.onAdLoaded += SetContents;
		}
	}

	private void SetContents()
	{
		// ロードした広告素材をテキストにセット　ImageにはUnityで処理可能なTexture型が参照できるメンバが存在
		var content = m_Ad.GetContents();
		m_PR.text = "[PR]";
		m_AdTitle.text = content.Title;
		m_AdDescription.text = content.Description;
		m_Sponcer.text = content.Sponcered;
		//画像を設定
		m_AdIcon.texture = content.Image;
	}

	//ゲームオブジェクト破棄　ネイティブ広告をExcute以外で表示停止するときに使用
	private void OnDestroy()
	{
		if( m_Ad != null )
		{
			// Unsubscribing first keeps a load that completes later from calling SetContents on
			// this destroyed panel.
			m_Ad.callback.onAdLoaded -= SetContents;
			// 表示制御でアクティブを変更してもSingletoneなので反映されないため、破棄する
			Destroy( m_Ad.gameObject );
			m_Ad = null;
		}
	}
}
