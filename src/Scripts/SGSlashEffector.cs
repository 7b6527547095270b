/*
 * Pools slash effect objects under an EffectRoot parented to quest_main, creating a new one from
 * effectSource whenever every pooled object is active. Play activates one and hands the target to
 * its SGSlashEffect, which deactivates itself when finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class SGSlashEffector : MonoBehaviour
{
    public GameObject effectSource;

    // EffectRoot
    private Transform mPoolRoot = null;
    // オブジェクト配列
    private List<GameObject> mPool;

    private void Awake()
    {
        var _question = GameObject.FindGameObjectWithTag("quest_main");
        this.mPool = new List<GameObject>();
        this.mPoolRoot = new GameObject("EffectRoot").transform;
        this.mPoolRoot.transform.parent = _question.transform;
    }

    public void Play(GameObject pTarget)
    {
        var _obj = this.GetEffectObject();
        _obj.SetActive(true);
        _obj.GetComponent<SGSlashEffect>().Play(pTarget);
    }

    // リセットアクション
    public void ResetAction()
    {
        foreach(var _now in this.mPool)
        {
            // Reset expects each active pooled object to carry an AnimationNode; it clears that
            // animation and hides the object.
            if(_now.activeInHierarchy) {
                _now.GetComponent<AnimationNode>().ClearAnimation();
                _now.SetActive(false);
            }
        }
    }

    private GameObject GetEffectObject()
    {
        foreach(var _now in this.mPool)
        {
            if(!_now.activeInHierarchy) return _now;
        }
        var _obj = Instantiate(this.effectSource) as GameObject;
        _obj.transform.parent = this.mPoolRoot;
        this.mPool.Add(_obj);
        return _obj;
    }
}
