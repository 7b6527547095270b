/*
 * A Toggle whose value-change handler plays the button sound and keeps the new state only when the
 * main layer is the question-select layer and its OnClickViewButton accepts it. Otherwise the
 * toggle is forced off; when kept, the state goes to GameData.IsViewModeOn and the graphic turns
 * clear while on.
 */
using UnityEngine;
using UnityEngine.UI;

using jp.co.lanvivia.physics.manager;
using jp.co.lanvivia.physics.client.layer;
using jp.co.lanvivia.physics.data;

public class CustomToglleButtonScript : Toggle
{
	public void OnValueChange(bool _isOn)
	{
		//押したときの効果音再生
		SingletonScript<SoundManagerScript>.Instance.SEPlay (SoundManagerScript.SE.BUTTON);
		if (!(SingletonScript<LayerManagerScript>.Instance.MainLayerScript is QuestionSelectLayerScript))
		{
			isOn = false;
			return;
		}

		QuestionSelectLayerScript _questionSelectLayerScript = SingletonScript<LayerManagerScript>.Instance.MainLayerScript as QuestionSelectLayerScript;
		if (!_questionSelectLayerScript.OnClickViewButton (isOn))
		{
			isOn = false;
			return;
		}

		GameData.IsViewModeOn = isOn;
		if (isOn)
		{
			this.targetGraphic.color = Color.clear;
		}else
		{
			this.targetGraphic.color = Color.white;
		}
	}
}
