/*
 * Routes touchscreen input to TouchEventNode components. Each frame, every touch is converted to
 * world space, and a touch in the Began phase is raycast to find a node under it. That node is
 * remembered by finger id, so the touch's later Moved, Ended and Canceled phases go to the same
 * node even if the finger moves off it. A modal layer, when set, limits the search to that one
 * layer. Instance lazily finds and caches the scene's manager, and SearchTouchedNode goes through
 * it to read the modal layer.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// タッチイベント管理クラス
/// </summary>
public class TouchEventManager : MonoBehaviour
{
    /// <summary>
    /// カメラの参照
    /// </summary>
    public Camera viewCamera;

    /// <summary>
    /// タッチされているノードの辞書
    /// </summary>
    private Dictionary<int, TouchEventNode> touchedNode;

    /// <summary>
    /// An empty string means no modal layer, letting SearchTouchedNode hit colliders on any layer.
    /// </summary>
    private string modalLayer = string.Empty;

    /// <summary>
    /// インスタンス
    /// </summary>
    private static TouchEventManager instance;

    /// <summary>
    /// インスタンスの取得用プロパティ
    /// </summary>
    public static TouchEventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<TouchEventManager>();
            }

            return instance;
        }
    }

    /// <summary>
    /// 照射した座標にあるノードを探索する
    /// </summary>
    public static TouchEventNode SearchTouchedNode(Vector2 pPosition)
    {
        Transform _transform = null;
        TouchEventNode _node = null;

        if (Instance.modalLayer.Equals(string.Empty))
        {
            // A zero direction makes the raycast a point test that returns the collider containing
            // pPosition.
            RaycastHit2D hit = Physics2D.Raycast(pPosition, Vector2.zero);
            _transform = hit.transform;
        }
        else
        {
            // The mask 1 << layer index restricts the point test to the modal layer, so objects on
            // other layers cannot be touched.
            _transform = Physics2D.Raycast(pPosition, Vector2.zero, float.PositiveInfinity, 1 << LayerMask.NameToLayer(instance.modalLayer)).transform;
        }

        if (_transform != null)
        {
            _node = _transform.gameObject.GetComponent<TouchEventNode>();

            // When the hit object has no node itself, the first one found among its children is
            // used.
            if (_node == null)
            {
                _node = _transform.gameObject.GetComponentInChildren<TouchEventNode>();
            }
        }

        return _node;
    }

    public TouchEventManager()
    {
        touchedNode = new Dictionary<int, TouchEventNode>();
    }

	/// <summary>
    /// 初期化処理
    /// </summary>
    void Awake()
    {
        if (viewCamera == null)
        {
            viewCamera = Camera.main;
        }
    }

    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        CheckTouchEvent();
    }

    public void SetModalLayer(string pLayerName)
    {
        modalLayer = pLayerName;
    }

    public void ClearModalLayer()
    {
        modalLayer = string.Empty;
    }

    private void CheckTouchEvent()
    {
        int _count = Input.touchCount;

        for(int i = 0; i < _count; ++i)
        {
            Touch touch = Input.GetTouch(i);
            Vector2 position = viewCamera.ScreenToWorldPoint(touch.position);

            // Only a finger that is not already tracked and is just beginning can pick a node; if
            // nothing is hit it stays untracked, and its later phases are ignored.
            if(!touchedNode.ContainsKey(touch.fingerId) && touch.phase.Equals(TouchPhase.Began))
            {
                TouchEventNode _node = SearchTouchedNode(position);

                if (_node != null)
                {
                    touchedNode.Add(touch.fingerId, _node);
                    _node.OnTouchStart(position);
                }
            }
            else if (touchedNode.ContainsKey(touch.fingerId))
            {
                switch(touch.phase)
                {
                    // 移動したとき
                    case TouchPhase.Moved:
                        touchedNode[touch.fingerId].OnTouchMove(position);
                        break;

                    // 指が離れたとき
                    case TouchPhase.Ended:
                    // 判定が継続できなくなったとき
                    case TouchPhase.Canceled:
                        touchedNode[touch.fingerId].OnTouchEnd(position);
                        // Removing the entry on end or cancel frees the finger id, so a new touch
                        // with that id can pick a node again.
                        touchedNode.Remove(touch.fingerId);
                        break;

                    default:
                        break;
                }
            }
        }
    }
}
