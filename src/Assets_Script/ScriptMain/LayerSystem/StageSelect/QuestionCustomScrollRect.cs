/*
 * Snaps a vertical ScrollRect to fixed 640-unit pages and sets the selected stage index from where
 * the view settles. Pointer events move a small state machine, and LateUpdate advances it each
 * frame. After a drag ends, the view coasts until its vertical speed is low. It then lerps to the
 * nearest page, writes the pending page into GameData.PlayStageIndex, fires the stop callback and
 * re-enables input. StartTargetScroll runs the same arrival steps for a scroll started in code.
 * GameData.IsScrollLock freezes both the event handlers and the per-frame update.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using jp.co.lanvivia.physics.data;

public class QuestionCustomScrollRect : ScrollRect
{
    /// <summary>
    /// A user drag runs INITIAL_DRAG, BEGIN_DRAG, DRAG, END_DRAG, TARGET_SELECT, SMOOTH and back to
    /// IDLE; StartTargetScroll runs TARGET_SCROLL then IDLE; UNKNOWN is never assigned in this
    /// class.
    /// </summary>
    public enum ScrollState
    {
        IDLE, INITIAL_DRAG, BEGIN_DRAG, END_DRAG, SMOOTH, TARGET_SELECT, DRAG, TARGET_SCROLL, UNKNOWN,
    }

    /// <summary>
    /// Page n rests at y = n * 640 + 90, as computed by ScrollRectY.
    /// </summary>
    public const float PAGE_HEIGHT = 640.0f;
    public const float DEFAULT_VIEW_POS_Y = 90f;

    public int VerticalPage
    {
        get;
        set;
    }
    public float Smooth
    {
        get;
        set;
    }
    public Vector3 TargetPosition
    {
        get;
        set;
    }
    public RectTransform ViewRect
    {
        get;
        set;
    }
    public int DiffScrollIndex
    {
        get;
        set;
    }
    public Action OnScrollStopCallback
    {
        set { m_ScrollStopCallback = value; }
    }
    public InfiniteScroll ScrollScript
    {
        set { m_ScrollScript = value; }
    }

    private Action m_ScrollStopCallback = null;
    private InfiniteScroll m_ScrollScript = null;
    private ScrollState m_ScrollState = ScrollState.IDLE;

    /// <summary>
    /// Only SMOOTH refuses input here, so at this level a drag can still interrupt TARGET_SELECT or
    /// TARGET_SCROLL but not the final snap.
    /// </summary>
    private bool IsScroll(ScrollState _state)
    {
        switch (_state)
        {
            case ScrollState.SMOOTH:
                return false;
            default:
                return true;
        }
    }

    /// <summary>
    /// このスクロールのステートを返す
    /// </summary>
    public ScrollState State{get{return m_ScrollState;}}

    [HideInInspector]
    public QuestionSelectLabelScrollScript m_LabelScrollScript = null;
    /// <summary>
    /// Page to publish to GameData.PlayStageIndex when the view arrives; -1 means nothing is
    /// pending.
    /// </summary>
    private int m_TargetPage = 0;

    protected override void Start()
    {
        base.Start();
        m_ScrollState = ScrollState.IDLE;
    }

    /// <summary>
    /// データを格納するクラスを保持します
    /// </summary>
    private BackGroundControllerScript m_BGCS = null;
    public BackGroundControllerScript BGCS{set { m_BGCS = value; }}

    // スクロールによる移動中は Update が呼ばれるため、
    // Update で移動状態を判定しても 1 フレーム遅れ、
    // EndDrag 内での判定では View に対しての処理が動作しない模様
    // そのため、LateUpdate を使った状態判定を用いて移動制御を行う
    protected override void LateUpdate()
    {
        // Returning before base.LateUpdate also freezes ScrollRect's own inertia and elastic
        // movement while locked.
        if (GameData.IsScrollLock)
        {
            return;
        }

        base.LateUpdate();

        //  ラベルスクロール操作
        if(m_LabelScrollScript != null)
        {
            // The label script and background controller see the state before this frame's
            // transition below, so each of BEGIN_DRAG and END_DRAG is visible to them for one
            // frame.
            m_LabelScrollScript.Execute( m_ScrollState);
        }

        // 背景操作
        if(m_BGCS != null)
        {
            m_BGCS.Execute( m_ScrollState );
        }

        switch(m_ScrollState)
        {
            case ScrollState.IDLE:
            {
                // Cleared on every idle frame, so a target left by a zero-offset StartTargetScroll
                // does not linger.
                TargetPosition = Vector3.zero;
            }break;
           
            case ScrollState.BEGIN_DRAG:
            {
                m_ScrollState = ScrollState.DRAG;
            }break;
               
            case ScrollState.DRAG: { }
                break;

            case ScrollState.END_DRAG:
            {
                m_ScrollState = ScrollState.TARGET_SELECT;
            }break;
			
            case ScrollState.TARGET_SELECT:
            {
                // Inertia keeps carrying the view until vertical speed falls within ±100 units per
                // second, so a flick coasts before the snap starts.
                if(velocity.y >= -100 && velocity.y <= 100)
                {
                    // FindSnapPosition also records m_TargetPage and recentres the InfiniteScroll
                    // list.
                    TargetPosition = FindSnapPosition();
                    m_ScrollState = ScrollState.SMOOTH;
                    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
                }
            }break;
               
            case ScrollState.SMOOTH:
            {
                // タッチの終了位置が中途半端だとizeプロパティの挙動がおかしくなるので、
                // quad.localPositionを直接補正する方式に変えました
                ViewRect.localPosition = Vector3.Lerp( ViewRect.localPosition, TargetPosition, Smooth * Time.deltaTime );
                // Each frame Lerp covers Smooth * deltaTime of the remaining gap, e.g. a quarter
                // of it with Smooth 15 at 60 fps, so it never quite arrives; the 5-unit threshold
                // finishes the move by placing the view exactly. The view must be within 5 units
                // of the target.
                if(Vector3.Distance( ViewRect.localPosition, TargetPosition ) <= 5f)
                {
                    ViewRect.localPosition = TargetPosition;
                    if(m_TargetPage != -1)
                    {
                        GameData.PlayStageIndex = m_TargetPage;
                        m_TargetPage = -1;
                    }

                    // 動作あり
                    if(m_ScrollStopCallback != null)
                    {
                        m_ScrollStopCallback();
                    }

                    // StopMovement clears ScrollRect velocity so inertia cannot push the view off
                    // the page it just reached. The label script and background controller must be
                    // assigned by this point.
                    StopMovement();
                    m_ScrollState = ScrollState.IDLE;
                    m_LabelScrollScript.ExecStopScroll();
                    m_BGCS.ViewFrontBG();
                    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
                }
            }break;
			
			case ScrollState.TARGET_SCROLL:
			{
				// Code-driven scrolls use a fixed rate of 5 instead of Smooth.
				ViewRect.localPosition = Vector3.Lerp( ViewRect.localPosition, TargetPosition, 5f * Time.deltaTime);
				if(Vector3.Distance( ViewRect.localPosition, TargetPosition ) <= 5f)
				{
                    Debug.Log(" *** Reset");
					ViewRect.localPosition = TargetPosition;
                    if(m_TargetPage != -1)
                    {
                        GameData.PlayStageIndex = m_TargetPage;
                        m_TargetPage = -1;
                    }

                    // 動作あり
                    if(m_ScrollStopCallback != null)
                    {
                        m_ScrollStopCallback();
                    }

					StopMovement();
                	m_ScrollState = ScrollState.IDLE;
                    // NewQuestionAppear ends as 2 while unlock pages are still queued in
                    // NewAppearPageList, otherwise 0.
                    GameData.NewQuestionAppear = 0;
                    SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(false);
                    if(GameData.NewAppearPageList.Count > 0)
                    {
                        GameData.NewQuestionAppear = 2;
                    }
				}

			}break;
        }
    }

    public override void OnInitializePotentialDrag (PointerEventData eventData)
    {
        if(GameData.IsScrollLock)
        {
            return;
        }
        // A drag can only be initialised from IDLE.
        if(m_ScrollState != ScrollState.IDLE)
        {
            return;
        }

        if(!IsScroll(m_ScrollState))
        {
            return;
        }

        m_ScrollState = ScrollState.INITIAL_DRAG;
        base.OnInitializePotentialDrag(eventData);
    }


    public override void OnBeginDrag (PointerEventData _eventData)
    {
        if(GameData.IsScrollLock)
        {
            return;
        }
        if(!IsScroll(m_ScrollState))
        {
            return;
        }
        
        // There is no IDLE check here, so a drag begun during TARGET_SELECT or TARGET_SCROLL
        // restarts the drag cycle.
        m_ScrollState = ScrollState.BEGIN_DRAG;
        base.OnBeginDrag(_eventData);
    }

    public override void OnDrag (PointerEventData eventData)
    {
        if(GameData.IsScrollLock)
        {
            return;
        }
        if(!IsScroll(m_ScrollState))
        {
            return;
        }

        base.OnDrag(eventData);
    }

    public override void OnScroll (PointerEventData data)
    {
        if(GameData.IsScrollLock)
        {
            return;
        }
        if(!IsScroll(m_ScrollState))
        {
            return;
        }
        
        base.OnScroll(data);
    }

    public override void OnEndDrag (PointerEventData _eventData)
    {
        if(GameData.IsScrollLock)
        {
            return;
        }
        if(!IsScroll(m_ScrollState))
        {
            return;
        }

        m_ScrollState = ScrollState.END_DRAG;
        base.OnEndDrag(_eventData);
    }

    /// <summary>
    /// The snap height uses the current index idx. m_TargetPage uses idx + DiffScrollIndex, wrapped
    /// by WrapAround with bounds 0 and VerticalPage. The offset therefore changes which stage is
    /// published, not where the view stops.
    /// </summary>
    private Vector3 FindSnapPosition()
    {   
        Vector3 snapPos = Vector3.zero;
        snapPos.x = ViewRect.localPosition.x;
        
        int idx = GetScrollIndex();

        int targetIndex = idx + DiffScrollIndex;
        m_TargetPage = UtilityManagerScript.WrapAround(targetIndex, 0, VerticalPage);
        m_ScrollScript.ListCenterIdx = idx;

        snapPos.y = ScrollRectY(idx);
        return snapPos;
    }

    /// <summary>
    /// Adds half a page (320) away from zero, then truncates. Example: y = 1370 gives (1370 + 320 -
    /// 90) / 639 = 2.50, so 2. y = -550 gives (-550 - 320 - 90) / 639 = -1.50, truncated toward
    /// zero to -1.
    /// </summary>
    public int GetScrollIndex()
    {
        return (int)((ViewRect.localPosition.y + 320.0 * Mathf.Sign(ViewRect.localPosition.y) - DEFAULT_VIEW_POS_Y) / (PAGE_HEIGHT - 1.0));
    }

    /// <summary>
    /// Maps a possibly negative or oversized page index onto the InfiniteScroll item range with
    /// WrapAround.
    /// </summary>
    public int GetCenterItemIndex()
    {
        int idx = GetScrollIndex();
        return UtilityManagerScript.WrapAround(idx, 0, m_ScrollScript.InstanceItemCount);
    }

    /// <summary>
    /// Moves the view at once with no animation. SetSmooth(15) then returns to IDLE and drops any
    /// pending page, so nothing is published.
    /// </summary>
    public void SetScrollIndex(int _index)
    {
        Vector3 target = Vector3.zero;
        target.x = ViewRect.localPosition.x;
        target.y = ScrollRectY(_index);
        ViewRect.localPosition = target;
        SetSmooth( 15f);
    }

    /// <summary>
    /// The inverse of GetScrollIndex, e.g. index 2 gives 2 * 640 + 90 = 1370.
    /// </summary>
    public float ScrollRectY(int _index)
    {
        return _index * PAGE_HEIGHT + DEFAULT_VIEW_POS_Y;
    }

    /// <summary>
    /// Cancels any snap or target scroll in progress, because the state goes straight to IDLE.
    /// </summary>
    public void SetSmooth(float _vel)
    {
        TargetPosition = Vector3.zero;
        Smooth = _vel;
        m_TargetPage = -1;

        m_ScrollState = ScrollState.IDLE;
    }
    
    /// <summary>
    /// The target is an offset from the current page, not an absolute page; _targetPage is only the
    /// value published on arrival.
    /// </summary>
    public void StartTargetScroll(int _targetPage, int _diffScrollIndex)
    {
        // ラベルアニメーション終了
        if(m_LabelScrollScript != null)
        {
            m_LabelScrollScript.InitializeLabelScrollParam();
        }


        // ターゲットの位置を探す
        int idx = GetScrollIndex();
        
        Vector3 target = Vector3.zero;
        target.x = ViewRect.localPosition.x;
        target.y = ScrollRectY(idx + _diffScrollIndex);

        m_ScrollScript.ListCenterIdx = idx + _diffScrollIndex;
        TargetPosition = target;

        m_TargetPage = _targetPage;
        // With a zero offset the state is left unchanged and no scroll runs; the next
        // FindSnapPosition replaces the pending page.
        if(_diffScrollIndex != 0)
        {
            SingletonScript<InputManagerScript>.Instance.ChangeInvalidMode(true);
	        m_ScrollState = ScrollState.TARGET_SCROLL;
	    }
    }
}
