/*
 * Keeps the LayoutElement's preferred height in step with the Text's wrapped line count, and
 * recomputes only when the string changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace jp.co.lanvivia.physics.craft{
	/// <summary>
	/// 複数行専用アタッチTextクラス
	/// TextコンポーネントからLayoutElementの推奨サイズを計算して割り当てする
	/// （少なくても一行テキストを個別に配置する場合に有有益だった）
	/// 
	/// LayoutElementの要素推奨値には&改行後の高さは含まれないようだ
	/// </summary>
	[RequireComponent(typeof(Text))]
	[RequireComponent(typeof(LayoutElement))]
	public class MultilineText : MonoBehaviour {
		private Text text;
		private LayoutElement layoutElement;
		private string prevText = string.Empty;

		void Awake(){
			text = GetComponent<Text>();
			layoutElement = GetComponent<LayoutElement> ();
		}

		void Update(){
			// Checks every frame, and because prevText starts empty, a text that starts empty
			// never triggers a recompute.
			if (!prevText.Equals (text.text)) {
				UpdateText ();
			}
		}

		private void UpdateText(){
			prevText = text.text;

			var textGenerator = new TextGenerator();
			// Text wraps at the layout's preferred width, and the height is fontSize times the
			// line count, so size 20 over 3 lines gives 60.
			var settings = text.GetGenerationSettings(new Vector2(layoutElement.preferredWidth, 0.0f));
			textGenerator.Populate(text.text, settings);
			layoutElement.preferredHeight = text.fontSize * textGenerator.lineCount;
            
		}
	}
}
