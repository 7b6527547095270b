/*
 * Plays the button sound on each click and, for the back or menu parameter, asks the layer manager
 * to switch to the title or option layer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using zenvelia.resman;
using DG.Tweening;
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;

public class StageSelectHeaderButtonScript : MonoBehaviour 
{
	private const string BACK = "back";
	private const string MENU = "menu";

	public void OnClick(string _param)
	{
        SingletonScript<SoundManagerScript>.Instance.SEPlay(SoundManagerScript.SE.BUTTON);
       
		// Any other parameter value matches no case, so only the sound plays.
		switch(_param)
		{
			case BACK:
			{
				SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.TITLE);
			}break;
			
			case MENU:
			{
				SingletonScript<LayerManagerScript>.Instance.SetNextLayer( LayerManagerScript.MainLayer.OPTION);
			}break;
		}
	}
}
