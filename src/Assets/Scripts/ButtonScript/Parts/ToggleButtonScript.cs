/*
 * Draws a sound-mute toggle button from three sprites: a background, an icon and a text sprite.
 * Each sprite is picked from the shared system sprite array by filling type and toggle
 * placeholders into a file-name template. Start and ButtonReset draw the "posi" set, and
 * ButtonDown draws the "nega" set while the button is held. ButtonUp first flips the sound
 * manager's mute flag and then redraws the "posi" set. The toggle part is read from the mute flag
 * on every redraw, so the sprites follow its current value.
 */
using UnityEngine;

public class ToggleButtonScript : MonoBehaviour {
	// Constants / Enum / Classes / Delegates...
	private const string BUTTON_PATH = "menu_button_sound_{type}.png";
	/// <summary>
	/// {type} becomes posi or nega and {toggle} becomes on or off. For example, posi with on gives
	/// menu_Soundbutton_posi_icon_on.png.
	/// </summary>
	private const string ICON_PATH = "menu_Soundbutton_{type}_icon_{toggle}.png";
	private const string MOJI_PATH = "menu_Soundbutton_{type}_{toggle}.png";

	// Inspector Parameters...
	public ButtonScript.ButtonLabel m_ButtonLabel;
	/// <summary>
	/// Index 0 gets the background, 1 the icon and 2 the text sprite, so the array needs at least
	/// three entries.
	/// </summary>
	public SpriteRenderer[] m_SpriteRenderers;

	// Use this for initialization
	void Start () {
		string _type = "posi";
		// A muted sound manager selects the "on" sprites and an unmuted one the "off" sprites.
		string _toggle = SingletonScript<SoundManagerScript>.Instance.Mute ? "on" : "off";
		Sprite[] _sprites = SingletonScript<UtilityManagerScript>.Instance.SystemSprites;
		SetButtonInfo(_type, _toggle, _sprites);
	}

	void Update () {
	}
	
	private void SetButtonInfo(string _type, string _toggle, Sprite[] _sprites) {
		string _path = BUTTON_PATH;
		_path = _path.Replace("{type}", _type);
		// Array.Find returns null when no sprite name matches exactly, and the renderer is then
		// left without a sprite.
		Sprite _sprite = System.Array.Find(_sprites, (_s) => (_s.name.Equals(_path)));
		m_SpriteRenderers[0].sprite = _sprite;
		
		_path = ICON_PATH;
		_path = _path.Replace("{toggle}", _toggle).Replace("{type}", _type);
		_sprite = System.Array.Find(_sprites, (_s) => (_s.name.Equals(_path)));
		m_SpriteRenderers[1].sprite = _sprite;

		_path = MOJI_PATH;
		_path = _path.Replace("{toggle}", _toggle).Replace("{type}", _type);
		_sprite = System.Array.Find(_sprites, (_s) => (_s.name.Equals(_path)));
		m_SpriteRenderers[2].sprite = _sprite;
	}
	
	// ボタン押し込み時の処理
	public void ButtonDown() {
		string _type = "nega";
		string _toggle = SingletonScript<SoundManagerScript>.Instance.Mute ? "on" : "off";
		Sprite[] _sprites = SingletonScript<UtilityManagerScript>.Instance.SystemSprites;
		SetButtonInfo(_type, _toggle, _sprites);
	}
	
	// ボタン通常時の処理
	public void ButtonReset() {
		string _type = "posi";
		string _toggle = SingletonScript<SoundManagerScript>.Instance.Mute ? "on" : "off";
		Sprite[] _sprites = SingletonScript<UtilityManagerScript>.Instance.SystemSprites;
		SetButtonInfo(_type, _toggle, _sprites);
	}
	
	// ボタン押下時の処理
	public void ButtonUp() {
		// The flag is flipped before it is read, so the redraw shows the new mute state.
		SingletonScript<SoundManagerScript>.Instance.ChangeMuteSound();
		string _type = "posi";
		string _toggle = SingletonScript<SoundManagerScript>.Instance.Mute ? "on" : "off";
		Sprite[] _sprites = SingletonScript<UtilityManagerScript>.Instance.SystemSprites;
		SetButtonInfo(_type, _toggle, _sprites);
	}
}
