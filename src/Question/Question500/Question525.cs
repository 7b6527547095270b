/*
 * Runs a card-draw minigame in which a drag from TouchPoint0 across numbered items triggers a draw
 * from ProbabilityLot. Start caches the scene objects and registers the touch listeners.
 * StartGacha then plays a chain of AnimationNode callbacks: gate opens, card grows and fades in,
 * card and fade squash away, the drawn character stretches in and holds. One result clears the
 * question; any other result goes through ExitGacha, which restores the scene. mIsPlay and
 * SetIsReceiveInput block new draws while an animation runs.
 */
using UnityEngine;
using UnityEngine.Assertions;
using CharType = ProbabilityLot.DrawType;

/// <summary>
/// ガチャを利用しよう。
/// </summary>
public class Question525 : QuestionBase
{
    // 省略 ---------------------------------------------------------------
    private const string COLLISION = "Question525_Collision";
    private GameObject mFade;       // 演出余白用フェード
    private GameObject mCard;       // ガチャカード
    private GameObject mClose;      // 閉じてるときの門
    private GameObject mOpen;       // 開いてるときの門
    private GameObject mGuide;      // ポンチ絵
    private GameObject[] mChars;    // キャラ用

    private bool mIsPlay;           // 演出実行中から
    private ProbabilityLot mLot;    // 抽選器
    
    /// <summary>
    /// Passed as the duration to the AnimationNode calls, so a larger value slows the fade, squash
    /// and character steps; the fade restore uses 80% of it.
    /// </summary>
    public float animationSpeed = 0.2f;     // カードアニメ再生スピード
    public float showTime = 0.8f;           // キャラ表示用の時間
    
    protected override void Start()
    {
        base.Start();       // 忘れると動かない！　呼び出してね(｀・ω・´)

        // 要素とる
        Transform _front = GameObject.FindGameObjectWithTag("quest_main").transform;
        mChars = new GameObject[5] {
            _front.transform.FindChild("CARD_SR").gameObject, _front.transform.FindChild("CARD_HR").gameObject, 
            _front.transform.FindChild("CARD_R").gameObject, _front.transform.FindChild("CARD_HN").gameObject,
            _front.transform.FindChild("CARD_N").gameObject };
        mFade = _front.transform.FindChild("Fade").gameObject;
        mCard = _front.transform.FindChild("FirstCard").gameObject;
        mGuide = _front.transform.FindChild("Guide").gameObject;
        Transform _gate = _front.transform.FindChild("GateFront");
        mClose = _gate.FindChild("Close").gameObject;
        mOpen = _gate.FindChild("Open").gameObject;

        // 抽選インスタンスゲット
        mLot = base.gameObject.GetComponent<ProbabilityLot>();

        // タッチイベント用のコードを登録
        RegisterTouchEvent();

		// ゆびのアニメーションの再生を、リセット時にやり直す。
		RegisterResetDelegate
		(() =>
		{
			var yubi = GameObject.Find("yubi").GetComponent<Animator>();

			var yubiAnime = yubi.GetCurrentAnimatorStateInfo(0);

			// Restarts whatever state the finger animator is in from normalized time 0 on layer 0.
			yubi.Play(yubiAnime.nameHash, 0, 0);
		});
    }


    protected override void Update()
    {
        base.Update();
    }


    public override bool CheckClear()
    {
        return m_GameClear; // クリアしたかどうかはここ
    }


    public override void ResetQuestion()
    {
        base.ResetQuestion();
    }
    // --------------------------------------------------------------------

    /// <summary>
    /// カードの抽選処理
    /// </summary>
    /// <param name="pIndex">キャラクタの種類</param>
    public void StartGacha(int pIndex)
    {
        // Rejects a second draw while the chain is still running; input is also switched off on
        // the next line.
        if (mIsPlay) { return; }    // 演出中抜け

        SetIsReceiveInput(false);

        // 参照が変わるので
        Transform _front = GameObject.FindGameObjectWithTag("quest_main").transform;
        // The card back depends on the result (see GetCardBackIndex), so mCard is reassigned on
        // every draw and ExitGacha hides whichever card was chosen last.
        mCard = _front.transform.FindChild("FirstCard" + GetCardBackIndex(pIndex)).gameObject;

        // ポンチ絵見えなくする
        mGuide.transform.position = new Vector3(-999f, -999f, 0.0f);

        mIsPlay = true;     // 演出開始

        // 開く
        mClose.SetActive(false);
        mOpen.SetActive(true);

        // とる
        Vector2 _bsc = (Vector2)mCard.transform.localScale;
        Vector2 _bsf = (Vector2)mFade.transform.localScale;
        AnimationNode _cardAnim = mCard.GetComponent<AnimationNode>();
        AnimationNode _fadeAnim = mFade.GetComponent<AnimationNode>();

        // カードとテロップ表示
        mCard.SetActive(true);
        mFade.SetActive(true);

        // スケーリングや色などセット
        mCard.transform.localScale = new Vector2(_bsc.x * 0.6f, _bsc.y * 0.6f);
        mFade.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        Color _tmpAlpha = mCard.GetComponent<SpriteRenderer>().color;
        mCard.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);

        // カードを小さく薄い色からアニメーション
        _cardAnim.AnimateScale(_bsc, 0.15f);
        _cardAnim.AnimateColor(_tmpAlpha, 0.15f, () =>
        {
            // カードが所定の位置に移動
            _cardAnim.AnimatePosition(new Vector2(0f, -0.94f), 0.11f, () =>
            {
                // フェードを表示
                _fadeAnim.AnimateColor(Color.white, animationSpeed);
                // 横にアニメーションしつつ消える（本物っぽく！）
                _cardAnim.AnimateScale(new Vector2(_bsc.x * 0.1f, _bsc.y), animationSpeed);
                // フェードも横にアニメーションしつつ消える
                _fadeAnim.AnimateScale(new Vector2(_bsf.x * 0.1f, _bsf.y), animationSpeed, () =>
                {
                    mCard.SetActive(false);
                    mChars[pIndex].SetActive(true);

                    // キャラを横に引盛り、堂々と登場する演出
                    Vector2 _tmpScale = (Vector2)mChars[pIndex].transform.localScale;
                    AnimationNode _charAnim = mChars[pIndex].GetComponent<AnimationNode>();
                    // The character starts at 10% width and is animated to Vector2.one, the unit
                    // scale, not to the saved _tmpScale.
                    mChars[pIndex].transform.localScale = new Vector2(_tmpScale.x * 0.1f, _tmpScale.y * 1.0f);
                    _charAnim.AnimateScale(Vector2.one, animationSpeed);
                    _fadeAnim.AnimateColor(new Color(1, 1, 1, 0), animationSpeed * 0.8f);
                    _fadeAnim.AnimateScale(_bsf, animationSpeed * 0.8f);
                    // Card scale and position are put back while the card is hidden, so the next
                    // draw starts from the base values.
                    mCard.transform.localScale = _bsc;
                    mCard.transform.position = Vector2.zero;

                    // しばらくキャラ表示して終了
                    _charAnim.AnimatePosition(mChars[pIndex].transform.position, showTime, () =>
                    {
                        // SRでたらクリア
                        if (pIndex == (int)CharType.SR) 
                        { 
                            GameClear(); 
                            SetIsReceiveInput(true); 
                        }
                        // SR以外はもとに戻す
                        else
                        {
                            ExitGacha(pIndex);
                        }
                    });
                });
            });
        });
    }

    /// <summary>
    /// SR以外が出てきたときに呼び出す関数
    /// </summary>
    /// <param name="pIndex"> 何番目のキャラだったか </param>
    public void ExitGacha(int pIndex)
    {
        // 本当にアイテムが出たみたいな感じの演出
        mCard.SetActive(false);
        mCard.SetActive(false);
        AnimationNode _charAnim = mChars[pIndex].GetComponent<AnimationNode>();
        // The character flies up to y = 5, then is put back at (0, -0.94) before being hidden, so
        // the next reveal starts from the same place.
        _charAnim.AnimatePosition(new Vector2(0f, 5f), animationSpeed, () =>
        {
            mChars[pIndex].transform.position = new Vector2(0f, -0.94f);
            mChars[pIndex].SetActive(false);
            mIsPlay = false;    // 演出終了！

            // 門を閉じてもとに戻す
            mClose.SetActive(true);
            mOpen.SetActive(false);

            // ポンチ絵またーり
            mGuide.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
            SetIsReceiveInput(true);
        });
    }

    /// <summary>
    /// 引いた範囲に応じて描いてあるかチェックするタッチ処理全般
    /// </summary>
    private void RegisterTouchEvent()
    {
        // 途中をチェックするポイント全般のゲームオブジェクトをゲット
        GameObject _obj = GameObject.Find("TouchPoint0");

        // All three listeners share _checkPoints through the closures, so it persists between
        // touch events.
        TouchEventNode eventNode = _obj.GetComponent<TouchEventNode>(); // タッチテロップチェック用

        System.Collections.Generic.List<int> _checkPoints = new System.Collections.Generic.List<int>();

        // 最初にタッチしたときに反映
        eventNode.AddTouchListener(TouchEventNode.TouchType.START, (pCoords) =>
        {
            // Records the number from TouchPoint0's own name whatever the coordinates are, so that
            // value is always at index 0.
            _checkPoints.Add(ExtendUtil.GetIntFormString(_obj.name));
        });
        // 描いた道をチェックする系
        eventNode.AddTouchListener(TouchEventNode.TouchType.MOVE, (pCoords) =>
        {
            Collider2D _touchParts = Physics2D.OverlapPoint(pCoords);
            if (_touchParts == null) { return; }
            GameObject _touchObject = _touchParts.gameObject;

            // Drawタグで、かつ設置系の中ならOKとして押された番号を記録する
            if (_touchObject.tag.Equals("quest_item") && SingletonScript<PhysicsDrawManagerScript>.Instance.IsDrawing)
            {
                // An item is recorded only if it has the quest_item tag and the draw manager is
                // currently drawing; the IndexOf check drops repeats.
                int _object = ExtendUtil.GetIntFormString(_touchObject.name);
                // チェック入れたやつは二度入れないようにする
                if (_checkPoints.IndexOf(_object) == -1)
                {
                    _checkPoints.Add(_object);
                }
            }
        });


        // 最後に離したとき反映
        eventNode.AddTouchListener(TouchEventNode.TouchType.END, (pCoords) =>
        {
            int _touchCount = 0;

            // 格納したノードに何個チェックポイントが入れてあるか確数チェック
            for (int i = 0; i < _checkPoints.Count; i++)
            {
                // Counts only entries whose value equals their position. For example, [0,1,2]
                // gives 3, while [0,2,1] gives 1 because only index 0 matches.
                if (i == _checkPoints[i])
                {
                    _touchCount += 1;
                }
            }
            // チェックポイント全てのがチェックできたならば、ガチャ処理開始
            if (_touchCount == 3)
            {
                StartGacha(mLot.Get());
            }
            // 本来はクリック初期化処理があるのだけど忘れられがちなのでこちらで…
            _checkPoints.Clear();
        });
    }

    /// <summary>
    /// カードのバック演出変更用のコード
    /// </summary>
    private int GetCardBackIndex(int pIndex)
    {
        // Maps a result index to a card-back suffix: 0 or 1 gives 2, 2 or 3 gives 1, and 4 or more
        // gives 0. For example, index 3 loads FirstCard1.
        if (pIndex < 2)
        {
            return 2;
        }
        else if (pIndex < 4)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
