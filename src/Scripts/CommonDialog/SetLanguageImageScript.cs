/*
 * On Awake, chooses the image's sprite by language: element 0 unless the utility manager reports
 * English, then element 1.
 */
using UnityEngine;
using UnityEngine.UI;

using jp.co.lanvivia.physics.manager;

public class SetLanguageImageScript : MonoBehaviour
{
	//画像を設定するコンポネント
	[SerializeField]
	private Image m_TargetImage;

	//言語ごとの画像
	[SerializeField]
	private Sprite[] m_LanguageImage;

	void Awake()
	{
		//日本語の場合
		if (!SingletonScript<UtilityManagerScript>.Instance.IsEnglish) {
			m_TargetImage.sprite = m_LanguageImage [0];
		} else {
			m_TargetImage.sprite = m_LanguageImage[1];
		}
	}
}
