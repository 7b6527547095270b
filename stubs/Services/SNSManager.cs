// Stand-in for the sharing plug-in's wrapper SNSManager (Twitter, LINE, mail and native dialogs).
// Nothing is sent: each post is kept in SNSManager.Posts (with DataShareManager's shares), alerts are logged and
// each feedback mail is kept in Feedbacks, for a test to see. Twitter access is granted when asked (OAuthRequest). The
// store review dialog closes at once with its close button (3).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 投稿されたもの
/// </summary>
public class SharedPost
{
	public string Service;		// "twitter", "line", "share"
	public string Text;
	public byte[] Image;		// 添付した画像(PNG)
	public string ImagePath;	// 添付した画像ファイル
}

public static class SNSManager
{
	public static readonly List<SharedPost> Posts = new List<SharedPost>();
	public static readonly List<string> Feedbacks = new List<string>();

	private static bool s_IsAccessTwitter = false;
	private static int s_ReviewDialogState = 0;

	public static void Initialize()
	{
		Debug.Log( "[SNS] Initialize" );
	}

	public static void OAuthRequest()
	{
		s_IsAccessTwitter = true;
	}

	public static bool IsAccessTwitter()
	{
		return s_IsAccessTwitter;
	}

	public static void PostTweet( string _text, string _language )
	{
		Post( "twitter", _text, null, null );
	}

	public static void PostTweet( string _text, byte[] _png, string _language )
	{
		Post( "twitter", _text, _png, null );
	}

	public static void PostLine( string _text )
	{
		Post( "line", _text, null, null );
	}

	public static void AlertView( string _title, string _message )
	{
		Debug.Log( "[SNS] Alert " + _title + ": " + _message );
	}

	public static void SendFeedback( string _subject, string _address, string _body )
	{
		Feedbacks.Add( "To: " + _address + "\nSubject: " + _subject + "\n\n" + _body );
		Debug.Log( "[SNS] Feedback mail to " + _address + ": " + _subject );
	}

	public static void ViewReviewDialog( string _imageName, string _subject, string _address, string _reviewUrl, string[] _buttons )
	{
		Debug.Log( "[SNS] Review dialog " + _imageName + " (" + string.Join( " / ", _buttons ) + ")" );
		s_ReviewDialogState = 3;
	}

	/// <summary>
	/// レビューダイアログの状態(0:表示中 それ以外:押されたボタン)
	/// </summary>
	public static int GetReviewDialogState()
	{
		return s_ReviewDialogState;
	}

	internal static void Post( string _service, string _text, byte[] _image, string _imagePath )
	{
		Posts.Add( new SharedPost { Service = _service, Text = _text, Image = _image, ImagePath = _imagePath } );
		Debug.Log( "[SNS] " + _service + ": " + _text );
	}
}
