/*
 * Holds fixed user-facing strings: share message templates, localized invite, request and review
 * texts, and mail subject and address constants. The localized tables are dictionaries keyed by
 * the language suffix codes LANGUAGE_JA and LANGUAGE_EN, so a lookup in them needs one of those
 * two codes.
 */
using UnityEngine;
using System.Collections.Generic;

	public static class StringData{

		// 言語コード定義ファイル
	#region LANGUAGE_COD
		public const string LANGUAGE_JA = "_j";
		public const string LANGUAGE_EN = "_e";
	#endregion


		/// <summary>
		/// Share messages are English only and keep {KIND} and {IDX} as literal placeholders;
		/// nothing in this class fills them in.
		/// </summary>
		public const string	FACEBOOK_FEED_MSG	 	= "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://app.example/facebook";
		public const string	TWITTER_MSG				= "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://app.example/twitter\n #lanviviaQ";
		public const string LINE_MSG				= "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://app.example/line";
		public const string MORE_MSG				= "“I did it !!”\n{KIND} Q.{IDX}\n\nhttp://app.example/more";

	#pragma warning disable 0414

		public static Dictionary< string, string > FACEBOOK_REQUEST_TITLE = new Dictionary<string, string>()
		{
			{ LANGUAGE_EN, "Would you like to play Q with me?" },
			{ LANGUAGE_JA, "【Ｑ】を一緒に遊びませんか？" },
		};

		/// <summary>
		/// {unlock_key} ends the English text but sits mid-text in the Japanese one, so the token
		/// must be replaced in place rather than appended.
		/// </summary>
		public static Dictionary< string, string > FACEBOOK_REQUEST_MSG = new Dictionary<string, string>()
		{
			{ LANGUAGE_EN, "Let’s play Q together! Type in the following at the title screen:{unlock_key}" },
			{ LANGUAGE_JA, "【Ｑ】を一緒に遊びませんか？{unlock_key}\nタイトル画面でこのアンロックコードを入力してください。" },
		};

		public static Dictionary< string, string > TWITTER_INVITE_MSG = new Dictionary<string, string>()
		{
			{ LANGUAGE_EN, "Would you like to play Q with me? \n\nUnlock code \n{unlock_key}\n\nDownload \nhttp://app.example/twitter \n\n#lanviviaQ" },
			{ LANGUAGE_JA, "【Ｑ】を一緒に遊びませんか？ \n\n招待コードはこちら \n{unlock_key}\n\nダウンロード \nhttp://app.example/twitter \n\n#lanviviaQ" },
		};
		/// <summary>
		/// Starts empty; the outer key is an int and each inner table maps a language code to text.
		/// </summary>
		public static Dictionary< int, Dictionary<string,string> >QUESTION_TEXT = new Dictionary<int, Dictionary<string,string>>();

		/// <summary>
		/// Two-level lookup, first by screen item name (MainText, Review, Bug, Close), then by
		/// language code; for example REVIEW_TEXT["Bug"][LANGUAGE_EN] gives "Report Bug".
		/// </summary>
		public static Dictionary< string, Dictionary<string,string> >REVIEW_TEXT = new Dictionary<string, Dictionary<string,string>>()
		{
			{ 
				"MainText",
				new Dictionary<string,string>()
				{
					{ LANGUAGE_EN, "Did you like it?\n\nIf you liked Q, please review it so it will help us, the developers.\n*If you have a bug report, please tap the “Report Bug” button." },
					{ LANGUAGE_JA, "レビューをお願い致します！\nＱを遊んで下さってありがとう\nございます。このアプリの感想や応援\nレビューを書いて頂けませんか？\n★★★★★\n\n※不具合や苦情は↓\n「不具合を報告する」にお願い致します。" }
				}
			},
			{ 
				"Review",
				new Dictionary<string,string>()
				{
					{ LANGUAGE_EN, "Rate it!" },
					{ LANGUAGE_JA, "Ｑを評価する" }
				}
			},
			{ 
				"Bug",
				new Dictionary<string,string>()
				{
					{ LANGUAGE_EN, "Report Bug" },
					{ LANGUAGE_JA, "不具合を報告する" }
				}
			},
			{ 
				"Close",
				new Dictionary<string,string>()
				{
					{ LANGUAGE_EN, "Nope" },
					{ LANGUAGE_JA, "めんどくさいからヤダ" }
				}
			},
		};
	#pragma warning restore 0414

	public const 		string	MAIL_TITLE			= "[Q] 問い合わせ";
	public const 		string	MAIN_TITLE_TRANSFER_ERROR = "[Q] 引き継ぎエラー";
	public const		string	MAIL_ADDRESS		= "support@mail.example";
}
