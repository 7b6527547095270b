/*
 * Keeps a fixed pool of coin effect instances under a CoinEffectRoot parented to the quest_main
 * object, so Init must run before Play. Init also registers reset delegates that restore each
 * child's captured local position and rotation, stop its particle system, move the instance to the
 * origin and deactivate it. Play takes an inactive instance, places it on the target and launches
 * its children.
 */
using UnityEngine;
using System.Collections.Generic;

public class SGCoinEffector : MonoBehaviour
{
    // エフェクトのひな形
    public GameObject prefab;
    // エフェクトの親木構造のルート
    private Transform mPoolRoot = null;
    // オブジェクト配列
    private List<GameObject> mPool;

    private void Awake()
    {
        this.mPool = new List<GameObject>();
    }

    // プールの作成
    public void Init(int pAmount)
    {
        var _question = GameObject.FindGameObjectWithTag("quest_main");
        this.mPoolRoot = new GameObject("CoinEffectRoot").transform;
        this.mPoolRoot.transform.parent = _question.transform;
        for(int _i = 0; _i < pAmount; _i++)
        {
            // 雛形からオブジェクトの作成
            var _obj = Instantiate(this.prefab) as GameObject;
            // プールの子に設定
            _obj.transform.parent = this.mPoolRoot;
            // アニメーション再生前のポジション取得
            for(int _j = 0; _j < _obj.transform.childCount; _j++)
            {
                var _child = _obj.transform.GetChild(_j).gameObject;
                // Each child's pose is captured here, before any Play, and the closure keeps these
                // Vector3 copies for every later reset.
                Vector3 _pos = _child.transform.localPosition;
                Vector3 _deg = _child.transform.eulerAngles;
                _question.GetComponent<QuestionBase>().RegisterResetDelegate(()=>
                {
                    // アニメーション再生前に戻す
                    _child.transform.localPosition = _pos;
                    // アニメーション再生前に戻す
                    _child.transform.eulerAngles = _deg;
                    // エフェクトのプロパティ取得
                    var _effect = _child.GetComponent<ParticleSystem>();
                    if(_effect != null)
                    {
                        // エフェクト初期化
                        _effect.Stop();
                    }
                });
            }
            // 初期化
            _question.GetComponent<QuestionBase>().RegisterResetDelegate(()=>
            {
                Debug.Log(_obj);
                _obj.transform.position = Vector2.zero;
                if(_obj.activeInHierarchy) _obj.SetActive(false);
            });
            // Instances start inactive so that GetEffectObject can hand them out.
            _obj.SetActive(false);
            this.mPool.Add(_obj);
        }
    }

    public void Play(GameObject pTarget)
    {
        var _obj = this.GetEffectObject();
        _obj.SetActive(true);
        _obj.transform.position = pTarget.transform.position;
        // ひな形の子にある各エフェクトを動作させる
        for(int _k = 0; _k < _obj.transform.childCount; _k++)
        {
            var _child = _obj.transform.GetChild(_k).gameObject;
            var _rigidbody = _child.GetComponent<Rigidbody2D>();

            // 射出角度のラジアンを算出
            var _radNow = Mathf.Atan2(_child.transform.position.y - _obj.transform.position.y,
                                      _child.transform.position.x - _obj.transform.position.x);
            if(_rigidbody != null)
            {
                _rigidbody.isKinematic = false;
                _rigidbody.AddForce(new Vector2(Mathf.Cos(_radNow) * 700.0f,
                                                Mathf.Sin(_radNow) * 700.0f));
            }
            var _effect = _child.GetComponent<ParticleSystem>();
            if(_effect != null)
            {
                _effect.Play();
            }
        }
    }

    // プール内の使用してないインスタンスを取得
    private GameObject GetEffectObject()
    {
        foreach(var _now in this.mPool)
        {
            // Returns null when every pooled instance is active, because this pool does not grow.
            if(!_now.activeInHierarchy) return _now;
        }
        return null;
    }
}
