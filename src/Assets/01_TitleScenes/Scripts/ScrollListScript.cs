/*
 * Keeps list items stacked downward from a fixed top position and forwards scroll input to all of
 * them at a clamped speed. Each frame Update checks the items against the top and bottom limits
 * and sets two flags, which Move uses to accept or reject scrolling in each direction. Reaching a
 * limit stops every item, and when the first item reaches the top the whole list is also snapped
 * back to its starting layout. Items are added one at a time through AddListItem and removed
 * together through Delete.
 */
using UnityEngine;
using System.Collections.Generic;

//************************************************************************************************
// リストコンポーネントのコントロールクラスです
//************************************************************************************************
public class ScrollListScript : MonoBehaviour
{
    private const float MAX_SCROLL_SPEED = 0.4f;//スクロール最大速度
    private const float LIST_OFS = 1.6f;//リストの幅
    private Vector3 LIST_TOP_POS = new Vector3(0, 4.2f, 0);//リスト最上部の座標
    private Vector3 LIST_BOT_POS = new Vector3(0, -3.8f, 0);//リスト最下部の座標

    /// <summary>
    /// Order matters: index 0 is the top entry and the last index is the bottom entry, which are
    /// the two items Update treats specially.
    /// </summary>
    private List<ListItemScript> m_ListContainer;//リストのリスト
    private Transform m_SelfTrans;
    private bool m_TopScroll;//最上部スクロールフラグ
    private bool m_BotScroll;//最下部スクロールフラグ
    //************************************************************************************************
    // 初期化処理
    //************************************************************************************************
    void Awake()
    {
        m_ListContainer = new List<ListItemScript>();
        m_SelfTrans = transform;
    }
    //************************************************************************************************
    // 更新処理
    //************************************************************************************************
    void Update()
    {
        //リスト上section
        foreach (ListItemScript list in m_ListContainer)
        {
            // The loop starts at index 0, so if the first item is at or below the top line, the
            // list is snapped and the loop ends before the flag is set. Otherwise any later item
            // at or below that line marks the list as scrollable in that direction.
            if (list.PositionY <= LIST_TOP_POS.y)
            {
                if (m_ListContainer.IndexOf(list) == 0)
                {
                    StopMove();
                    SetDefaultPos();
                    m_TopScroll = false;
                    break;
                }

                m_TopScroll = true;
            }
        }

        //リスト下section
        foreach (ListItemScript list in m_ListContainer)
        {
            // This is the same test at the bottom. An item at or above the bottom line that is
            // also the last item stops motion and clears the flag, without snapping positions.
            if (list.PositionY >= LIST_BOT_POS.y)
            {
                if (m_ListContainer.IndexOf(list) == m_ListContainer.Count - 1)
                {
                    StopMove();
                    m_BotScroll = false;
                    break;
                }

                m_BotScroll = true;
            }
        }
    }

    public void Initialize()
    {
        m_TopScroll = false;
        m_BotScroll = false;
    }

    public void AddListItem(ListItemScript _listItem)
    {
        int num = m_ListContainer.Count;

        Transform trans = _listItem.transform;
        Vector3 pos = LIST_TOP_POS;
        // Each new item sits LIST_OFS below the one before it. The third item added (num 2) gets y
        // = 4.2 - 1.6 * 2 = 1.0.
        pos.y -= LIST_OFS * num;
        trans.localPosition = pos;
        trans.parent = m_SelfTrans;

        m_ListContainer.Add(_listItem);
    }

    public void Move(float _move)
    {
        //スクロール可能かチェック
        if (_move < 0 && !m_TopScroll)
        {
            return;
        }
        if (_move > 0 && !m_BotScroll)
        {
            return;
        }

        float move = _move;
        //スクロール速度が最大値を超えないように調整
        if (Mathf.Abs(move) > MAX_SCROLL_SPEED)
        {
            move = MAX_SCROLL_SPEED;
            // Only the size is clamped, and the sign is restored. An input of -0.7 becomes 0.4 and
            // then -0.4.
            move *= _move < 0 ? -1 : 1;
        }

        //リストを移動させる
        foreach (ListItemScript list in m_ListContainer)
        {
            list.Move(move);
        }
    }

    public void Delete()
    {
        //リストを削除
        foreach (ListItemScript list in m_ListContainer)
        {
            Destroy(list.gameObject);
        }

        // Clearing the container makes later AddListItem calls start again from the top position.
        m_ListContainer.Clear();
    }

    //************************************************************************************************
    // リストの位置を上に揃える関数
    //************************************************************************************************
    private void SetDefaultPos()
    {
        // Rebuilds the same layout as AddListItem, with item i placed LIST_OFS * i below the top.
        int i = 0;
        foreach (ListItemScript list in m_ListContainer)
        {
            Transform trans = list.transform;
            Vector3 pos = LIST_TOP_POS;
            pos.y -= LIST_OFS * i;
            trans.localPosition = pos;
            i++;
        }
    }

    private void StopMove()
    {
        foreach (ListItemScript list in m_ListContainer)
        {
            list.Stop();
        }
    }
}
