/*
 * A Unity layer that shows the selected question's thumbnail and number, asks the network manager
 * for friends' clear info, and fills a scroll list from the JSON reply. List items appear only
 * after the list item prefab asset finishes loading. Holding and dragging the mouse scrolls the
 * list vertically. The thumbnail button loads the question and then switches to the game layer.
 * The close button returns to stage select, and both buttons clear the list first.
 */
using UnityEngine;
using jp.co.lanvivia.physics.data;
using jp.co.zenvelia.resman.res;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class FBFriendLayerScript : LayerBaseScript
{
    public WindowObjectScript m_FBThumbnail;    // FBサムネイル
    public ScrollListScript m_ScrollList;               // スクロールリスト
    public TextMesh m_QuestionNo;       // 問題番号
    private FontGeneratorScript m_QuestionFonts;        // 問題説明
    private readonly Vector3 FONTS_POS = new Vector3(-4.8f, 1.7f, 0);

    private Transform m_SelfTrans;                      // 自分のトランスフォーム
    /// <summary>
    /// Mouse Y from the last frame of a drag. The value -1 marks that no drag is in progress.
    /// </summary>
    private float m_PrevY;

    private GameAsset m_ListItemAsset;          // リストのプレハブアセット

    //サムネイルフォルダへのパス
    private const string THUMB_DIR_PATH = "Texture/menu/Thumbnail/";
    //サムネイルファイル名（※プレハブから生成されたオブジェクト名で置換）
    private const string THUMB_PNG_NAME = "thumb_{id}";


    //初期化処理
    protected override void Start()
    {
        base.Start();

        m_QuestionNo.GetComponent<Renderer>().sortingOrder = 1;
    }

    protected override void Update()
    {
        base.Update();

        // The first held frame only records Y. Later frames scroll by the pixel change divided by
        // 64, so moving up from 200 to 264 gives dy = -64 and Move(1.0).
        if (Input.GetMouseButton(0))
        {
            if (m_PrevY == -1.0f)
            {
                m_PrevY = Input.mousePosition.y;
            }
            else
            {
                Vector3 currPos = Input.mousePosition;
                if (m_PrevY != currPos.y)
                {
                    float dy = m_PrevY - currPos.y;

                    m_PrevY = currPos.y;

                    m_ScrollList.Move(-dy / 64.0f);
                }
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            m_PrevY = -1.0f;
        }
    }

    //更新処理
    public override void Initialize()
    {
        base.Initialize();

        // Resetting here keeps the first press on this layer from scrolling by a stale offset.
        m_PrevY = -1.0f;

        m_ScrollList.Initialize();

        QuestionInformation _info = GameData.CurrentStage.stage.questions[GameData.PlayMenuItemIdx];
        StageselectResource _resource = StageselectResourceManager.Instance.currentResource;
        // This maps the one-based displayed id to a zero-based thumbnail slot that wraps every
        // QUESTION_NUM. Id 1 gives slot 0.
        int _index = (_info.displayedQuestionId - 1) % GameData.QUESTION_NUM;

        // サムネイルスプライトを設定
        if (_resource.thumbnails[_index] != null)
        {
            StartCoroutine(LoadThumbnailSprite(_resource.thumbnails[_index], m_FBThumbnail.SR));
        }

        m_QuestionNo.text = "Q." + _info.displayedQuestionId;

        // The reply JSON arrives in a callback, so the list is built later than this method
        // returns.
        SingletonScript<NetworkManagerScript>.Instance.GetFriendClearInfo(GameData.QuestionConsecutiveNumbers, GameData.FBFriendList, (string _ret) =>
        {
            CreateFriendList(_ret);
        });
    }

    private void CreateFriendList(string _listJson)
    {
        if (_listJson == null)
        {
            return;
        }

        var dict = Json.Deserialize(_listJson) as Dictionary<string, object>;
        //	メンテナンス中時の動作
        if (dict.ContainsKey("isMaintenance"))
        {
            return;
        }

        // The reply is expected to hold an array under "fb_friends_result". Each entry supplies
        // the "draw_count" shown on its item.
        var _list = dict["fb_friends_result"] as IList;
        if (_list == null)
        {
            return;
        }

        // The asset is kept in a field so that Dispose can release its reference.
        m_ListItemAsset = AssetLoadManager.Instance.GetAsset(SystemAssets.GetUIInfo(SystemAssetsEnum.UI.ListItem));

        StartCoroutine(AddFriendListItems(m_ListItemAsset, _list));
    }

    //  リストのプレハブ読み込み完了後にリストを生成
    private IEnumerator AddFriendListItems(GameAsset _asset, IList _list)
    {
        // This waits one frame at a time until the prefab has loaded, because instantiating needs
        // the finished asset.
        while (_asset.Finished == false)
        {
            yield return null;
        }

        foreach (var _item in _list)
        {
            var _friend = _item as Dictionary<string, object>;
            // One prefab clone is made per entry, and items are added in the reply's order.
            GameObject _clone = GameObject.Instantiate(_asset.Asset as GameObject) as GameObject;
            ListItemScript _listItem = _clone.GetComponent<ListItemScript>();
            _listItem.m_ClearCountText.text = _friend["draw_count"].ToString();
            m_ScrollList.AddListItem(_listItem);
        }
    }

    /// <summary>
    /// Builds a JSON string with _num entries under "friend_list". Each entry has a random "hand"
    /// from 1 to 98, because the integer Range excludes 99.
    /// </summary>
    private string DebugListDataCreate(int _num)
    {
        string _result = string.Empty;
        _result += "{\"friend_list\":[";

        for (int i = 0; i < _num; i++)
        {
            _result += "{";
            _result += "\"hand\":" + UnityEngine.Random.Range(1, 99) + ",";
            _result += "\"img\":\"fb_fb_icon.png\",";
            _result += "\"name\":\"hogehoge" + i + "\"";
            _result += "}";
        }

        _result += "]}";

        return _result;
    }

    //ボタンイベント
    public void ButtonFunction(ButtonScript.ButtonLabel _label)
    {
        switch (_label)
        {
            case ButtonScript.ButtonLabel.FB_THUMB_BUTTON:
                Debug.Log(GameData.PlayMenuItemIdx);
                // The connect view stays up while the question is created asynchronously. The
                // completion callback clears the list, hides the view and switches the layer.
                SingletonScript<NetworkManagerScript>.Instance.ShowConnectView();
                StartCoroutine(SingletonScript<QuestionManagerScript>.Instance.CreateQuestionAsync(GameData.CurrentStage.stage.questions[GameData.PlayMenuItemIdx], () =>
                {
                    m_ScrollList.Delete();
                    SingletonScript<NetworkManagerScript>.Instance.HideConnectView();
                    SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.GAME);
                }));
                break;
            case ButtonScript.ButtonLabel.FB_CLOSE:
                m_ScrollList.Delete();
                SingletonScript<LayerManagerScript>.Instance.SetNextLayer(LayerManagerScript.MainLayer.STAGE_SELECT);
                break;
        }
    }

    //  サムネイルを読み込み
    private IEnumerator LoadThumbnailSprite(GameAsset asset, SpriteRenderer renderer)
    {
        // Clearing the sprite first stops a previous thumbnail from showing while the new one
        // loads.
        renderer.sprite = null;


        while (asset.Finished == false)
        {
            yield return null;
        }

        Sprite _sprite = asset.Asset as Sprite;
        renderer.sprite = _sprite;
    }

    public override void Dispose()
    {
        base.Dispose();

        // リソースの参照を開放する
		if(m_ListItemAsset != null)
		{
			// The field takes the value that ReleaseAssetRef returns.
			m_ListItemAsset = AssetLoadManager.Instance.ReleaseAssetRef (m_ListItemAsset);
		}
    }
}
