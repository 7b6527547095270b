/*
 * Renders a number or short string as a row of sprite slots, one SpriteRenderer child per
 * character, with each sprite found by name in UtilityManagerScript's shared font sprite array.
 * InitializeFontObject must run first: it creates a fixed number of spaced slots and parents the
 * object. SetString fills slots from the text. SetNumber can also reverse the digits for right
 * alignment and add pooled comma sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class FontGeneratorScript : MonoBehaviour 
{
	private const float NUM_SPACE = -0.6f;
	private const string PATH = "font_64_{id}";
	private const string COMMA_PATH = "font_64_comma";

	private ALIGN m_Align;

	private Transform m_SelfTrans;
    
	private SpriteRenderer[] m_NumberRoots;
	
	private int m_MaxNumber;
	private int m_NumberOrder;

	List<GameObject> m_CommaList;

	public enum ALIGN
	{
		LEFT = 0,
		RIGHT,
		UNKNOWN,
	};

	void Awake () 
	{
		// -1 marks the object as uninitialised. Until InitializeFontObject runs, SetString loops
		// zero times and SetNumberMain returns early, so both do nothing.
		m_MaxNumber = -1;
		m_SelfTrans = transform;
	}
	
	void Update () 
	{
	
	}

	public void InitializeFontObject (int _number, Transform _parent, Vector3 _pos, ALIGN _align, Vector3 _scale, int _order = 0, float _add = 0.0f)
	{
		// Setup happens only once; later calls are ignored because m_MaxNumber is set at the end.
		if (m_MaxNumber != -1)
		{
			return;
		}

		m_NumberOrder = _order;
		m_NumberRoots = new SpriteRenderer[_number];

		for (int i = 0; i < _number; i++)
		{
			GameObject child = new GameObject ("NumberChild");
			m_NumberRoots[i] = child.AddComponent <SpriteRenderer> ();
			m_NumberRoots[i].sortingOrder = _order;

			Vector3 vec = child.transform.localPosition;
			// With _add 0, slot i sits i × 0.6 to the right, or to the left for RIGHT, so
			// right-aligned rows grow leftwards from the anchor.
			vec.x = i * (NUM_SPACE + _add) * ((_align != ALIGN.RIGHT) ? -1 : 1);
			child.transform.localPosition = vec;
			child.transform.parent = m_SelfTrans;
			child.SetActive(false);
		}

		m_SelfTrans.parent = _parent;
		m_SelfTrans.localPosition = _pos;
		m_SelfTrans.localScale = _scale;
		m_MaxNumber = _number;
		m_Align = _align;
		m_CommaList = new List<GameObject>();
	}

	public void SetString (string _str)
	{
		// Lower-casing lets letters match lower-case sprite names. Characters beyond the slot
		// count are dropped.
		_str = _str.ToLower();
		int max = m_MaxNumber;
		int length = _str.Length;

		for (int i = 0; i < max; i++)
		{
			if (i < length) 
			{
				string _path = PATH.Replace("{id}", _str [i].ToString ());
				Sprite[] sprites = SingletonScript<UtilityManagerScript>.Instance.FontSprites;
				// If no sprite has the name, the slot stays active with a null sprite.
				Sprite sp = System.Array.Find<Sprite>(sprites, delegate(Sprite _sprite) { return (_sprite.name.Equals(_path)); });
				m_NumberRoots[i].sprite = sp;
				m_NumberRoots[i].gameObject.SetActive (true);
			}
			else 
			{
				m_NumberRoots[i].sprite = null;
				m_NumberRoots[i].gameObject.SetActive (false);
			}
		}
	}

	public void SetString (string _str, Vector3 _pos)
	{
		SetString (_str);
		m_SelfTrans.localPosition = _pos;
	}

	public void SetNumber (int _num, bool _isComma = false)
	{
		SetNumberMain (_num.ToString(), _isComma);
	}

	public void SetNumber (uint _num, bool _isComma = false)
	{
		SetNumberMain (_num.ToString(), _isComma);
	}

    private void SetNumberMain (string _numStr, bool _isComma)
    {
		// A number longer than the slot count leaves the previous display untouched.
		if (_numStr.Length > m_MaxNumber)
		{
			return;
		}

		char[] nums = _numStr.ToCharArray();

		if (m_Align == ALIGN.RIGHT)
		{
			// Reversing puts the last digit in slot 0, the anchor end for RIGHT.
			System.Array.Reverse(nums);
		}

		int max = m_MaxNumber;
		int length = nums.Length;
		float dist = 0.0f;
		int idx = 1;
		int commaIndex = 0;
		
		for (int i = 0; i < max; i++) 
		{
			// After this wrap, idx is 0 at slots 2, 5 and 8, so commas attach after every third
			// digit from slot 0. For 123456, slot 5 is the final digit, so the i + 1 != length
			// check skips it.
			idx %= 3;

			// Each newly created comma adds 0.2 to dist, and this shift is added to the transforms
			// of all later slots, away from slot 0.
			if (dist != 0.0f)
			{
				Vector3 pos = m_NumberRoots[i].transform.localPosition;
				pos.x += (((m_Align != ALIGN.RIGHT) ? 1 : -1) * dist);
				m_NumberRoots[i].transform.localPosition = pos;
			}

			if (i < length) 
			{
				string _path = PATH.Replace("{id}", nums [i].ToString ());
				Sprite[] sprites = SingletonScript<UtilityManagerScript>.Instance.FontSprites;
				Sprite sp = System.Array.Find<Sprite> (sprites, delegate(Sprite _sprite) {return (_sprite.name.Equals (_path));});
				m_NumberRoots[i].sprite = sp;
				m_NumberRoots[i].gameObject.SetActive (true);
				
				if(_isComma && i > 0 && idx == 0 && i + 1 != length)
				{
					// Commas are pooled in m_CommaList and reused by commaIndex; only creating a
					// new one widens the spacing.
					if(m_CommaList.Count > commaIndex)
					{
						GameObject commaObj1 = m_CommaList[commaIndex];
						commaObj1.SetActive(true);
					}
					else
					{
						GameObject commaObj2 = new GameObject("NumberComma");
						SpriteRenderer commaSp = commaObj2.AddComponent <SpriteRenderer> ();
						commaSp.sortingOrder = m_NumberOrder;
						commaSp.sprite = System.Array.Find<Sprite> (sprites, delegate(Sprite _sprite) {return (_sprite.name.Equals (COMMA_PATH));});
						commaObj2.transform.parent = m_SelfTrans;
						commaObj2.transform.localPosition = m_NumberRoots[i].transform.localPosition;
						commaObj2.transform.localScale = Vector3.one;
						m_CommaList.Add(commaObj2);
						
						dist += 0.2f;
					}
					commaIndex++;
				}
			}
			else 
			{
				m_NumberRoots[i].gameObject.SetActive (false);
                
				// Once digits run out, pooled commas not used by this number are hidden.
				for (int j = commaIndex; j < m_CommaList.Count; j++)
				{
					m_CommaList[j].SetActive (false);
				}
			}
			
			idx++;
		}
	}

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
