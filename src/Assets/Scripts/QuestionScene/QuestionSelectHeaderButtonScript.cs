/*
 * Header button handler that plays the button sound, then "back" returns to stage select and
 * "menu" opens the option layer; any other parameter only plays the sound.
 */
using UnityEngine;

public class QuestionSelectHeaderButtonScript : MonoBehaviour {

	#region private define
	// 各コマンドのパラメータ
	private const string BACK = "back";
	private const string MENU = "menu";
	#endregion


	/// <summary>
	/// ボタン共通飛び先処理
	/// </summary>
	/// <param name="_param"></param>
	public void OnClick( string _param ) {

		SoundManagerScript.Instance.SEPlay( SoundManagerScript.SE.BUTTON );

		switch ( _param ) {
		// 前の画面へ
		case BACK:							
			LayerManagerScript.Instance.ChangeStageSelectFromQuestionSelect();
			break;

		// オプション画面へ
		case MENU:							
			LayerManagerScript.Instance.SetNextLayer( LayerManagerScript.MainLayer.OPTION );
			break;
		}
	}
}
