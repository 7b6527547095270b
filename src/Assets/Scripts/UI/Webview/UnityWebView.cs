/*
 * Drives a native Android web view plugin through AndroidJavaObject and keeps that view over the
 * screen area covered by this object's BoxCollider2D. Awake creates the plugin, applies the
 * JavaScript setting, places the view and may load the URL. Every later call goes to the plugin
 * object, so Awake must run first. Each LateUpdate compares hashes of position, scale and collider
 * size with the stored ones and moves the view only when one differs. Destroying the object hides
 * the native view.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class UnityWebView : MonoBehaviour
{
    #region リソース
    // WebViewで表示するURL。
    // このパラメータはLoadURLメソッドからも指定可能です。
    public string url;

    // WebViewの表示/非表示および位置を調整するオブジェクトに
    // アタッチされている箱コライダー2Dの位置とサイズを調べるカメラ。
    public Camera viewCamera;

    // ゲームオブジェクト生成時にWebViewでURLをロードするかどうかを指定します。
    public bool isLoadOnAwake = false;

    // webiviewのコンテンツでjavascriptを有効にするかどうかを切り替えます。
    public bool enableJavascript = false;
    #endregion

    #region 画面の方向(向き)
    // 実行デバイスの画面の方向(向き)
    private WVScreenOrientation mScreenOrieantation;
    private enum WVScreenOrientation
    {
        UNKNOWN,
        PORTRAIT,
        LANDSCAPE,
    }
    #endregion

    #region 変数定義
    // WebViewを表示/非表示および位置を調整するオブジェクトにアタッチされている箱コライダー2D
    private BoxCollider2D mCollider;

    // WebViewを表示/非表示および位置を調整するオブジェクトに設定されているTransformのハッシュリスト
    private int[] mTransformHashes;

    // Androidのネイティブ実装の webviewプラグイン
    private AndroidJavaObject mNativeWebView;
    #endregion

    #region Unityのメソッド
    // Awake()の呼び出し 
    void Awake()
    {
        // Awake's order matters: the camera and collider are needed for hashing and placement, and
        // Init must create the plugin before the JavaScript and placement calls reach it. Without
        // a camera set in the inspector, the main camera is used.
        if (viewCamera == null)
        {
            viewCamera = Camera.main;
        }

        // WebViewを表示/非表示および位置を調整するオブジェクトに
        // アタッチされている箱コライダー2Dを取得
        mCollider = this.gameObject.GetComponent<BoxCollider2D>();
        // 上記のオブジェクトに設定されているTransformのハッシュリスト
        mTransformHashes = GetTransformHashes();
        // 画面の方向(向き) 初期化
        InitScreenOrientation();
        // 初期化
        Init();
        // javascriptを有効化
        SetJavaScriptEnabled(enableJavascript);
        // WebViewを上記のゲームオブジェクトの座標に移動
        SetNativeView();

        // Loading starts here only when isLoadOnAwake is set and url is not empty; otherwise
        // LoadURL must be called later.
        if (!url.Equals(string.Empty) && isLoadOnAwake)
        {
            LoadURL(url);
        }
    }

    // 画面の方向(向き) 初期化
    void InitScreenOrientation()
    {
        // Only Portrait maps to PORTRAIT and every other orientation maps to LANDSCAPE, so UNKNOWN
        // is held only for a moment.
        mScreenOrieantation = WVScreenOrientation.UNKNOWN;
        if (Screen.orientation == ScreenOrientation.Portrait)
        {
            mScreenOrieantation = WVScreenOrientation.PORTRAIT;
        }
        else
        {
            mScreenOrieantation = WVScreenOrientation.LANDSCAPE;
        }
    }

    // TransformのPosition、Scale、そして
    // WebViewのコンテンツのサイズが変更されたかをLateUpdate()で検出し
    // WebViewの表示/非表示および位置とサイズを調整する
    void LateUpdate()
    {
        bool changed = false;
        int[] hashes = GetTransformHashes();
        for (int i = 0; i < hashes.Length; i++)
        {
            if (hashes[i] != mTransformHashes[i])
            {
                changed = true;
                break;
            }
        }
        if (changed)
        {
            // The new hashes are stored so the view is moved once per change rather than every
            // frame.
            mTransformHashes = hashes;
            // WebViewを上記のゲームオブジェクトの座標に移動
            SetNativeView();
        }
    }

    // シーンの破棄時、WebViewも非表示にする
    void OnDestroy()
    {
        SetVisibility(false);
    }
    #endregion

    #region WebViewを表示/非表示および位置を調整するオブジェクトのハッシュ値
    // WebViewを表示/非表示および位置を調整するオブジェクトに設定されているTransformのハッシュリストを取得
    int[] GetTransformHashes()
    {
        // The order is position, then scale, then collider bounds size. LateUpdate compares the
        // arrays index by index, so this order must stay fixed.
        return new int[]{
            this.gameObject.transform.position.GetHashCode(),
            this.gameObject.transform.localScale.GetHashCode(),
            mCollider.bounds.size.GetHashCode()
        };
    }
    #endregion

    #region ビュー
    // 箱コライダー2Dの範囲をスクリーン座標の矩形に変換する
    Rect CalcScreenViewRect()
    {
        Vector2 position = this.gameObject.transform.position;
        // World size is the collider size times local scale. For example, size 4x2 with scale 1.5
        // gives 6x3. Parent scale is not included.
        Vector2 size = new Vector2(mCollider.size.x * this.transform.localScale.x, mCollider.size.y * this.transform.localScale.y);
        // The box centre is position plus collider offset. Top-left is half the width to the left
        // and half the height up; bottom-right is the opposite.
        Vector2 topLeft = viewCamera.WorldToScreenPoint(new Vector2(position.x + mCollider.offset.x - size.x / 2f, position.y + mCollider.offset.y + size.y / 2f));
        Vector2 bottomRight = viewCamera.WorldToScreenPoint(new Vector2(position.x + mCollider.offset.x + size.x / 2f, position.y + mCollider.offset.y - size.y / 2f));
        // Unity screen y grows upward while the rect's y counts from the top, so y is flipped with
        // Screen.height. For example, height 1920 and top-left y 1500 give rect y 420, and rect
        // height is topLeft.y minus bottomRight.y.
        return new Rect(topLeft.x, Screen.height - topLeft.y, bottomRight.x - topLeft.x, topLeft.y - bottomRight.y);
    }

    // WebViewをゲームオブジェクトの座標とサイズに合わせる
    void SetNativeView()
    {
        Rect rect = CalcScreenViewRect();
        // Values are screen pixels measured from the top-left. SetPosition and SetSize truncate
        // them to ints.
        SetPosition(new Vector2(rect.x, rect.y));
        SetSize(new Vector2(rect.width, rect.height));
    }

    // WebViewを表示/非表示する
    public void SetVisibility(bool pIsVisible)
    {
        mNativeWebView.Call("setVisibility", pIsVisible);
    }
    #endregion

    #region webviewのコンテンツでjavascriptを有効にするかどうかを切り替える
    // webviewのコンテンツでjavascriptを有効にするかどうかを切り替える
    public void SetJavaScriptEnabled(bool pIsEnable)
    {
        mNativeWebView.Call("setJavaScriptEnabled", pIsEnable);
    }
    #endregion

    #region WebView
    // WebViewでURLをロード
    public void LoadURL(string pUrl)
    {
        mNativeWebView.Call("load", pUrl);
    }

    // ネイティブのwebviewプラグインを生成し初期化する
    void Init()
    {
        mNativeWebView = new AndroidJavaObject("jp.co.lanvivia.webviewplugin.WebViewPlugin");
        mNativeWebView.Call("init", this.gameObject.name);
    }

    // WebViewの位置を設定
    void SetPosition(Vector2 pCoords)
    {
        // The int cast truncates toward zero, so 120.7 becomes 120.
        mNativeWebView.Call("setPosition", (int)pCoords.x, (int)pCoords.y);
    }

    // WebViewのサイズを設定
    void SetSize(Vector2 pSize)
    {
        mNativeWebView.Call("setSize", (int)pSize.x, (int)pSize.y);
    }

    public void CancelLoading()
    {
    }
    #endregion
}
