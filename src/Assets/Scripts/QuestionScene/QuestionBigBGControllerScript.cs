/*
 * Shows, orders and fades the black squares drawn over a stage's large background. A square stays
 * visible while the hint for its matching question has not been watched.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuestionBigBGControllerScript : MonoBehaviour {

	#region SerializeField
	[SerializeField]
	private List<SpriteRenderer> m_BlackSquares = null;
	#endregion

	public void SetBlackSquares( jp.co.lanvivia.physics.data.StageComposition.Data _sd ) {
		int count = 0;
		foreach( var squares in m_BlackSquares ) {
			// Square i is paired with questions[i], and questionUID minus one is the flag index,
			// so the stage needs at least as many questions as there are squares.
			if( GameData.CheckHintWatchFlag( (int)_sd.stage.questions[ count ].questionUID - 1 ) == false ) {
				squares.gameObject.SetActive( true );
			}
			else {
				squares.gameObject.SetActive( false );
			}
			count++;
		}
	}

	public void SetItemSpriteOrder( int _order ) {

		foreach( var squares in m_BlackSquares ) {
			squares.sortingOrder = _order;
		}
	}

	public void SetSquaresColor( float _alpha ) {

		float handleAlpha = 0.0f;
		if( _alpha > 0.0f ) {
			// Any positive alpha gets 0.5 added and is capped at 1, so 0.3 becomes 0.8. Zero or a
			// negative alpha gives fully transparent squares.
			handleAlpha = Mathf.Clamp( _alpha + 0.5f, 0.0f, 1.0f );
		}

		int count = 0;
		foreach( var squares in m_BlackSquares ) {
			squares.color = new Color( 0.0f, 0.0f, 0.0f, handleAlpha );
		}
	}


}
