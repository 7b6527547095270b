/*
 * Cross-fades two stacked background sprites as the question list scrolls. Initialize stores the
 * scroll objects and shows background 0 fully opaque. Execute records the start position and
 * centre index on BEGIN_DRAG; during movement states it measures how far into the current item the
 * view is, giving the front layer alpha 1 minus that fraction and the back layer the fraction.
 * m_BG and m_Scripts hold the layers front-first and are swapped whenever the centre index
 * changes.
 */
using UnityEngine;

using jp.co.lanvivia.physics.manager;
using jp.co.lanvivia.physics.data;

public class BackGroundControllerScript : MonoBehaviour
{
	private const string OPTION_BG_PATH = "Texture/universal/wall";
	private const string SHOP_BG_PATH = "Texture/universal/shop";

	//前後２枚のBGSprite
	public SpriteRenderer m_Front , m_Back;
	//前後のBlackBGScript
	public QuestionBigBGControllerScript m_FrontBlackBGScript ,m_BackBlackBGScript;
	//BGの前後どっち
	private SpriteRenderer[] m_BG = new SpriteRenderer[2];
	//BGSpriteの前後どっちのBlackGround
	private QuestionBigBGControllerScript[] m_Scripts = new QuestionBigBGControllerScript[2];
	//クロスフェード実行するか判別
	private bool m_CrossFaceExec;
	//１フレーム前のインデックス保存
	private int m_PrevIndex;

	/// <summary>
	/// True from InitializeBackGround until CalcPositionDiff first runs.
	/// </summary>
	private bool m_InitBGControll;

	private int m_StartCenterIndex;
	private float m_StartLocalY;

	private InfiniteScroll m_InifiniteScroll;
	private QuestionCustomScrollRect m_ScrollRect;

	public void Initialize(InfiniteScroll _scrollScript ,QuestionCustomScrollRect _scrollRect)
	{
		m_InifiniteScroll = _scrollScript;
		m_ScrollRect = _scrollRect;
		InitializeBackGround ();
	}

	public void Execute(QuestionCustomScrollRect.ScrollState _state)
	{
		// Does nothing until Initialize has supplied both scroll objects.
		if (m_InifiniteScroll == null || m_ScrollRect == null) {
			return;
		}

		switch (_state)
		{
		case QuestionCustomScrollRect.ScrollState.IDLE:
			if (m_InitBGControll) {
				return;
			}
			break;
		case QuestionCustomScrollRect.ScrollState.BEGIN_DRAG:
			// All later offsets and indices are measured from this y and this centre index.
			m_StartLocalY = m_ScrollRect.ViewRect.localPosition.y;
			m_StartCenterIndex = m_ScrollRect.GetCenterItemIndex ();
			break;
		case QuestionCustomScrollRect.ScrollState.DRAG:
		case QuestionCustomScrollRect.ScrollState.SMOOTH:
		case QuestionCustomScrollRect.ScrollState.TARGET_SCROLL:
		case QuestionCustomScrollRect.ScrollState.TARGET_SELECT:
		case QuestionCustomScrollRect.ScrollState.END_DRAG:
			// E.g. diff 0.25 gives front alpha 0.75 and back alpha 0.25, and each overlay follows
			// its sprite's alpha.
			float _diff = CalcPositionDiff ();
			Color _front = m_BG [0].color;
			_front.a = 1.0f - _diff;
			m_BG [0].color = _front;
			m_Scripts [0].SetSquaresColor (_front.a);

			Color _back = m_BG [1].color;
			_back.a = _diff;
			m_BG [1].color = _back;
			m_Scripts [1].SetSquaresColor (_back.a);
			break;
		}
	}

	public void ViewFrontBG()
	{//インデックス保存と最初の画像だけ表示
		// Whichever sprite is more opaque becomes the front and is shown fully, while the other is
		// hidden.
		if (m_Front.color.a > m_Back.color.a)
		{
			m_BG [0] = m_Front;
			m_BG [1] = m_Back;
			m_Scripts [0] = m_FrontBlackBGScript;
			m_Scripts [1] = m_BackBlackBGScript;
		}
		else
		{
			m_BG [0] = m_Back;
			m_BG [1] = m_Front;
			m_Scripts [0] = m_BackBlackBGScript;
			m_Scripts [1] = m_FrontBlackBGScript;
		}
		m_PrevIndex = m_ScrollRect.GetCenterItemIndex ();

		Color _bg = m_BG[0].color;
		_bg.a = 1.0f;
		m_BG [0].color = _bg;
		m_Scripts [0].SetSquaresColor (_bg.a);
		_bg = m_BG [1].color;
		_bg.a = 0.0f;
		m_BG [1].color = _bg;
		m_Scripts [1].SetSquaresColor (_bg.a);
	}

	private float CalcPositionDiff()
	{
		m_InitBGControll = false;

		float _nowY = m_ScrollRect.ViewRect.localPosition.y;

		// Fixed 640-unit item height; all index and fraction maths below assumes it.
		float _itemHeight = 640f;	// item１個分の高さ (もしかしたらキャンバスの高さに依存するかも。)
		float _currentDiffMove = _nowY - m_StartLocalY;
		// E.g. moving 1600 units gives (int)2.5 = 2 items and fraction (1600 - 1280) / 640 = 0.5;
		// moving -1600 gives -2 and the same 0.5, since the cast truncates toward zero.
		int _scrollItemCount = (int)(_currentDiffMove / _itemHeight);	// 何item分スクロールしたか (＋なら←,−なら→にスクロールした)
		int _currentIndex = UtilityManagerScript.WrapAround(m_StartCenterIndex + _scrollItemCount, 0, m_InifiniteScroll.InstanceItemCount);
		float _posDiff = (Mathf.Abs (_currentDiffMove) - Mathf.Abs (_scrollItemCount) * _itemHeight) / _itemHeight;	// 縦軸位置の差分
		// Neighbour shown on the back layer: +1 when moved up from the start, -1 otherwise,
		// including no movement.
		int _diffSum = (_currentDiffMove > 0) ? 1 : -1;
		//現在のインデックスが違うならBGSpriteのチェンジを呼ぶ
		if (m_PrevIndex != _currentIndex)
		{
			// At each index change the layer that had faded to nearly full becomes the front and
			// already holds the new index's image, so the alpha ramp restarts without a visible
			// jump.
			ChangeBGReference ();
			m_PrevIndex = _currentIndex;
		}
		// Runs on every update, so both sprites and overlays are reassigned even when the index is
		// unchanged.
		ChangeBGSprite (_currentIndex ,_diffSum);

		return _posDiff;
	}

	private void ChangeBGReference()
	{//参照を切り替える
		if (m_BG[0] == m_Front)
		{
			m_BG [0] = m_Back;
			m_BG [1] = m_Front;
			m_Scripts [0] = m_BackBlackBGScript;
			m_Scripts [1] = m_FrontBlackBGScript;
		}
		else
		{
			m_BG [0] = m_Front;
			m_BG [1] = m_Back;
			m_Scripts [0] = m_FrontBlackBGScript;
			m_Scripts [1] = m_BackBlackBGScript;
		}
	}

	private void ChangeBGSprite(int _index , int _sum)
	{
		// With no images nothing changes; otherwise BackGroundImageDoc and BackGroundStageDoc need
		// entries at both indices used.
		if( m_InifiniteScroll.BackGroundImageDoc.Count <= 0 )	return;
		// E.g. index 3 with sum -1 puts image 2 on the back layer, passed through WrapAround
		// against InstanceItemCount.
		int _nextImageIndex = UtilityManagerScript.WrapAround(_index + _sum , 0, m_InifiniteScroll.InstanceItemCount);
		//前面のBGセット
		m_BG[0].sprite = m_InifiniteScroll.BackGroundImageDoc[_index].Asset as Sprite;
		//背面のBGセット
		m_BG [1].sprite = m_InifiniteScroll.BackGroundImageDoc[_nextImageIndex].Asset as Sprite;

		//前面に下地セット
		m_Scripts [0].SetBlackSquares (m_InifiniteScroll.BackGroundStageDoc[_index]);
		//背面に下地セット
		m_Scripts [1].SetBlackSquares (m_InifiniteScroll.BackGroundStageDoc[_nextImageIndex]);
	}

	private void InitializeBackGround ()
	{
		m_CrossFaceExec = true;
		m_PrevIndex = 0;
        m_InitBGControll = true;
        m_StartLocalY = 0f;
        m_StartCenterIndex = 0;

		if( m_InifiniteScroll.BackGroundImageDoc.Count <= 0 )
		{//アンロードされた時はnullをだす
			m_Front.sprite = null;
			m_Front.color = Color.black;
			m_Back.sprite = null;
			m_Back.color = Color.black;
		}
		else
		{//最初の背景だけ取得してセットしておく
			SetBackGroundImage (m_InifiniteScroll.BackGroundImageDoc [0].Asset as Sprite);
			// Starts unloading assets no longer referenced; the call runs asynchronously.
			Resources.UnloadUnusedAssets ();
		}
	}

	private void SetBackGroundImage(Sprite _sprite)
	{
		// Resets the order to front-first whatever the previous swaps were, then sets the back to
		// alpha 0 and the front to 1 and activates both.
		m_BG [0] = m_Front;
		m_BG [1] = m_Back;
		m_Scripts [0] = m_FrontBlackBGScript;
		m_Scripts [1] = m_BackBlackBGScript;
		m_BG [0].color = Color.white;
		m_BG [1].color = Color.white;

		m_BG [0].sprite = _sprite;

		// Only the front receives a sprite and overlay here; the back keeps its old sprite until
		// ChangeBGSprite runs during scrolling.
		m_Scripts [0].SetBlackSquares (m_InifiniteScroll.BackGroundStageDoc[0]);

		Color _back = m_BG [1].color;
		_back.a = 0.0f;
		m_BG [1].color = _back;
		m_BG [1].gameObject.SetActive (true);
		m_Scripts [1].SetSquaresColor (_back.a);

		Color _front = m_BG [0].color;
		_front.a = 1.0f;
		m_BG [0].color = _front;
		m_BG [0].gameObject.SetActive (true);
		m_Scripts [0].SetSquaresColor (_front.a);
	}

	public void BGDispose()
	{
		// Only clears the two sprites; colours, ordering and the stored scroll references are left
		// as they were.
		m_Front.sprite = null;
		m_Back.sprite = null;
	}
}
