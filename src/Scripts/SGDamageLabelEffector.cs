/*
 * Spawns floating damage numbers around a target. Each Play shows labelAmount pooled TextMesh
 * labels at random points within a box centred on the target, sized like this object's
 * BoxCollider2D. Critical labels are coloured and enlarged, and every label rises one unit and
 * fades out over 0.8 seconds before deactivating. The pool grows on demand, and ResetAction stops
 * and hides the active labels.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(BoxCollider2D))]
public class SGDamageLabelEffector : MonoBehaviour
{
    // ダメージラベルのひな形
    public GameObject label;
    // ダメージラベルの数
    public int labelAmount;
    // クリティカル率
    public float critical = 30.0f;
    // ラベルのポジションを算出する範囲
    private Bounds mViewRect;
    // プール内のオブジェクトを管理するリスト
    private List<GameObject> mPool;
    // ヒエラルキーを見やすくするための親オブジェクト
    private Transform mPoolRoot = null;

    // ラベルの改変が行われるタイミングで動作を起こす
    public void Play(GameObject pTarget)
    {
        // 数 * 複数回実行 = 動作結果の数
        for(int _i = 0; _i < this.labelAmount; _i++)
        {
            // プールから未使用オブジェクト取得
            var _label = this.GetLabelObject();
            // ベース位置周辺の範囲内をランダムで設定
            _label.transform.position = this.CalcShowPosition(pTarget.transform.position);
            // サイズ初期化
            _label.transform.localScale = Vector2.one;
            _label.SetActive(true);
            // TextMeshへの参照
            var _mesh = _label.GetComponent<TextMesh>();
            // アニメーション関数への参照
            var _animator = _label.GetComponent<AnimationNode>();
            // The colour is reset to white each time because a pooled label may still be red from
            // an earlier critical.
            _mesh.color = Color.white;
            // クリティカルの結果を取得
            var _isCritical = this.IsCritical();
            if(_isCritical)
            {
                _mesh.color = Color.red;
                // サイズ強調
                _label.transform.localScale = new Vector2(1.3f, 1.3f);
            }
            // ダメージ値を代入
            _mesh.text = string.Empty + (UnityEngine.Random.Range(800, 1500) * (!_isCritical ? 1 : 3));
            // レンダラの制御値を取得して
            _mesh.GetComponent<Renderer>().enabled = false;
            // 無効->有効にすることで文字の表示遅延を防いでいる。
            _mesh.GetComponent<Renderer>().enabled = true;
            // 現在の値に1を足した場所へ移動
            _animator.AnimatePosition(new Vector2(_label.transform.position.x, _label.transform.position.y + 1.0f), 0.8f);
            // アニメーション終了時、色を透明に変更し、その後非アクティブに
            _animator.AnimateColor(new Color(_mesh.color.r, _mesh.color.g, _mesh.color.b, 0.0f), 0.8f, () =>
            {
                _label.SetActive(false);
            });
        }
    }

    // リセット
    public void ResetAction()
    {
        // プール内のアクティブオブジェクト全てを
        foreach(var _now in this.mPool)
        {
            if(_now.activeInHierarchy) {
                _now.GetComponent<AnimationNode>().ClearAnimation();
                _now.SetActive(false);
            }
        }
    }

    // 初期化
    private void Awake()
    {
        var _question = GameObject.FindGameObjectWithTag("quest_main");
        this.mPool = new List<GameObject>();
        this.mPoolRoot = new GameObject("LebelRoot").transform;
        // ワークスペースから独立させるためにワークスペースMainを親に設定
        this.mPoolRoot.transform.parent = _question.transform;
        // 描画範囲取得
        this.mViewRect = this.gameObject.GetComponent<BoxCollider2D>().bounds;
    }

    // 位置をランダムに決定し、一つの場所にふたがらないように
    private Vector2 CalcShowPosition(Vector2 pBasePosition)
    {
        // For a collider 4 by 2 and a base at (1, 1), x is drawn from -1 to 3 and y from 0 to 2.
        Vector2 _min = new Vector2(pBasePosition.x - this.mViewRect.size.x / 2.0f, pBasePosition.y - this.mViewRect.size.y / 2.0f);
        Vector2 _max = new Vector2(pBasePosition.x + this.mViewRect.size.x / 2.0f, pBasePosition.y + this.mViewRect.size.y / 2.0f);

        float _x = UnityEngine.Random.Range(_min.x, _max.x);
        float _y = UnityEngine.Random.Range(_min.y, _max.y);

        return new Vector2(_x, _y);
    }

    // プールから取得
    private GameObject GetLabelObject()
    {
        foreach(var _now in this.mPool)
        {
            if(!_now.activeInHierarchy) return _now;
        }
        // プールに空きがないなら追加する
        var _obj = Instantiate(this.label) as GameObject;
        _obj.transform.parent = this.mPoolRoot;
        this.mPool.Add(_obj);
        return _obj;
    }

    // クリティカルかどうか。
    private bool IsCritical()
    {
        // The integer Range gives 0 to 99, and the inclusive comparison makes a critical value of
        // 30 hit for 0 through 30, which is 31 chances in 100.
        float _rand = UnityEngine.Random.Range(0, 100);
        return _rand <= this.critical;
    }
}
