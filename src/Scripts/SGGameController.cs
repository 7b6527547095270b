/*
 * Runs the game as a lazily found singleton. Start derives fixed per-press damage and experience
 * from enemyAmount, fills the coin pool and spawns the first wave. A button press disables the
 * button, plays damage and slash effects on each quest_item enemy, starts their deaths and updates
 * the player. Each enemy's OnDead reports back, and when a wave is done the total gauge advances
 * and either the next wave spawns two seconds later or, after the last wave, the question is
 * marked clear. ResetAction, registered with quest_main's QuestionBase, tears down and restarts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SGGameController : MonoBehaviour
{
    // シングルトンのメンバ
    private static SGGameController mInstance;
    // シングルトンのプロパティ
    public static SGGameController Instance
    {
        get
        {
            if(SGGameController.mInstance == null)
            {
                SGGameController.mInstance = FindObjectOfType<SGGameController>();
            }
            return SGGameController.mInstance;
        }
    }

    // 敵生成する数(とプレイ時間の調整)
    public int enemyAmount = 10;

    // 全ゲージ
    public SGGauge totalGauge;
    // HPゲージ
    public SGGauge hpGauge;
    // LVゲージ
    public SGGauge lvGauge;
    // プレイヤー
    public SGPlayer player;
    // H3ボタン
    public SGButton button;
    // ダメージエフェクト
    public SGDamageLabelEffector damageEffector;
    // 斬撃エフェクト
    public SGSlashEffector slashEffector;
    // コインエフェクト
    public SGCoinEffector coinEffector;
    // 森アニメーション
    public Animator fieldAnimator;
    // LVアップアニメーション
    public Animator lvupAnimator;
    // 通常出現時のプレハブ
    public GameObject normal;
    // 中ボス出現時のプレハブ
    public GameObject mediumBoss;
    // ボス出現時のプレハブ
    public GameObject boss;

    // 敵進行度
    private int mProgress;
    // ダメージ値
    private float mDamage;
    // 経験値
    private float mExp;
    // 死亡数
    private int mDeadCount;
    // メインオブジェクト
    private GameObject mQuestionObject;
    // 出現情報
    private EnemyInfo mCurrentInfo;
    // 敵の出現結果情報
    private class EnemyInfo
    {
        // 出現経過によって変化するプレハブ
        public GameObject prefab;
        // 出現数
        public int amount;
    }

    // リセットアクション
    private void ResetAction()
    {
        // 敵を削除
        var _items = GameObject.FindGameObjectsWithTag("quest_item");
        foreach(var _item in _items)
        {
            GameObject.Destroy(_item);
        }
        // 森アニメーションを初期状態に
        this.fieldAnimator.SetTrigger("Reset");
        // LVアップアニメーションを初期状態に
        this.lvupAnimator.SetTrigger("Reset");

        // アニメーション再生を全停止
        this.StopAllCoroutines();
        // 通しでの敵の出現数を初期化
        this.mProgress = 0;
        // 倒した個数の初期化
        this.mDeadCount = 0;
        // 各オブジェクトを初期化
        this.damageEffector.ResetAction();
        this.slashEffector.ResetAction();
        this.button.ResetAction();
        this.player.ResetAction();
        this.totalGauge.ResetAction();
        // 全ゲージを0にする
        this.SetProgress(false);
        // This runs while mProgress is 0, snapping the total gauge to empty before ShowEnemy
        // spawns the first wave.
        this.ShowEnemy();
        // Clearing the Start and Reset triggers drops any not yet consumed, so they do not fire
        // later.
        fieldAnimator.ResetTrigger("Start");
        lvupAnimator.ResetTrigger("Start");
        fieldAnimator.ResetTrigger("Reset");
        lvupAnimator.ResetTrigger("Reset");
    }

    // ゲームコアスタート
    private void Start()
    {
        // プレイ中のみ
        if(!ExtendUtil.IsInGame()) return;
        this.mQuestionObject = GameObject.FindGameObjectWithTag("quest_main");
        // H3ボタンを押したときのイベント
        this.button.onButtonPressed += OnButtonPressed;
        this.mQuestionObject.GetComponent<QuestionBase>().RegisterResetDelegate(this.ResetAction);
        // 敵数の7割の攻撃でHPが尽きる直前になるように計算
        var _num = (int)(this.enemyAmount * 0.7f);
        // ダメージ
        this.mDamage = this.player.hpMax / _num * 0.95f;
        // 経験値
        this.mExp = this.player.expMax / _num;

        // コイン獲得の初期化
        this.coinEffector.Init(2 * this.enemyAmount);
        // 敵出現開始
        this.ShowEnemy();
    }

    // H3ボタンを押したときのイベント
    public void OnButtonPressed()
    {
        // 多重発動防止のため無効に
        this.button.IsActive = false;
        // 特殊効果当てたのち
        StartCoroutine(this.ShowEffect());
    }

    // 敵が出現したとき
    public void OnEnemyAppeared()
    {
        // A press leaves the button's counter at 2, one disable from SGButton and one from
        // OnButtonPressed. The cooldown removes one and an enemy appearance removes the other.
        this.button.IsActive = true;
    }

    // 敵が死んだとき
    public void OnEnemyDead()
    {
        // 死亡数をカウントして
        if(++this.mDeadCount < this.mCurrentInfo.amount) return;
        // 全ての敵を倒したならば
        if(this.mProgress == this.enemyAmount)
        {
            this.ClearAction();
        }
        else
        {
            // 少し溜めて次の処理へ
            StartCoroutine(ToNext());
        }
        // 全ゲージを揃える
        this.SetProgress(true);
    }

    // LVアップ
    public void Lvup()
    {
        this.lvupAnimator.SetTrigger("Start");
    }

    // 次の処理に行くとき
    private IEnumerator ToNext()
    {
        // 森の風化アニメーション再生開始
        this.fieldAnimator.SetTrigger("Start");
        yield return new WaitForSeconds(2.0f);
        this.ShowEnemy();
    }

    // クリア時アクション
    private void ClearAction()
    {
        var _manager = this.gameObject.GetComponent<QuestionJudgeManager>();
        var _element = QuestionElement.Create(this.gameObject);
        _element.AllDeleteColliderEvents();
        _manager.AddElement(_element);
        _element.IsClear = true;
    }

    // 特殊効果を呼ぶ処理
    private IEnumerator ShowEffect()
    {
        // 表示されている敵を全て取得（※敵の数が不定であるため）
        var _objs = GameObject.FindGameObjectsWithTag("quest_item");
        // Enemies are collected once up front. Each gets its effects 0.2 seconds after the
        // previous one, and the kills follow the last delay.
        foreach(var _obj in _objs)
        {
            // ダメージ
            this.damageEffector.Play(_obj);
            // 斬撃
            this.slashEffector.Play(_obj);
            // 連続して押してもエフェクトが面白いので遅延を入れて演出
            yield return new WaitForSeconds(0.2f);
        }
        // 死亡アニメーション再生後、オブジェクト削除
        DestroyEnemyies();
        // LVの値を設定
        SetPlayerStatus();
    }

    // 敵を表示する
    private void ShowEnemy()
    {
        // 倒した数は初期化
        this.mDeadCount = 0;
        // 出現情報取得
        var _info = this.GetEnemyInfo(mProgress++);
        // 出現していくオブジェクトの位置計算
        var _positions = this.GetEnemyPosition(_info.amount);
        for(int _i = 0; _i < _positions.Length; _i++)
        {
            // 敵を生成
            var _obj = Instantiate(_info.prefab) as GameObject;
            // 位置初期化
            _obj.transform.position = _positions[_i];
            // Hierarchy整理
            _obj.transform.parent = this.mQuestionObject.transform;
            // 出現演出
            var _component = _obj.GetComponentList<SGEnemy>()[0];
            _component.Show();
        }
        // 現在の出現情報を保持
        this.mCurrentInfo = _info;
    }

    // 出現情報取得
    private EnemyInfo GetEnemyInfo(int pProgress)
    {
        // 乱数
        var _rand = UnityEngine.Random.Range(0, 100);
        // 出現プレハブのタイプ
        int _type = 0;
        // 出現数
        int _amount = 1;

        // 進捗に応じた確率で中ボスを出す
        if(_rand < 70.0f * this.CalcProgeress())
        {
            // ShowEnemy increments mProgress before this runs, so the chance uses the count
            // including this wave. With enemyAmount 10 and pProgress 4, CalcProgeress is 0.5, and
            // a rand below 35 picks type 1, a 35 percent chance.
            _type = 1;
        }

        // 初期出現は通常、最後はボス
        if(pProgress == 0) _type = 0;
        else if(pProgress == enemyAmount - 1) _type = 2;
        // 通常は1〜2体出現
        if(_type == 0) _amount = UnityEngine.Random.Range(1, 3);

        // Wave 0 is forced normal and wave enemyAmount - 1 is forced boss, overriding the roll.
        // Normal waves have 1 or 2 enemies because the integer Range excludes 3, and the other
        // types have exactly one.
        var _info = new EnemyInfo();
        switch(_type)
        {
        case 0: // Normal
            _info.prefab = this.normal;
            break;
        case 1: // MediumBoss
            _info.prefab = this.mediumBoss;
            break;
        case 2: // Boss
            _info.prefab = this.boss;
            break;
        }
        _info.amount = _amount;
        return _info;
    }

    // 出現位置取得
    private Vector2[] GetEnemyPosition(int pAmount)
    {
        // 位置数
        Vector2[] _collection = new Vector2[pAmount];

        // センター補正
        float _mod = 6.25f;
        // 一体毎の間隔
        float _span = 12.5f / pAmount;
        // 整列補正
        float _marginX = _span / 2.0f;

        for(int _i = 0; _i < _collection.Length; _i++)
        {
            // Enemies sit at the centres of pAmount equal slots across a 12.5-wide band centred on
            // x = 0: one enemy goes at x = 0, two go at -3.125 and 3.125, all at y = -0.7.
            _collection[_i] = new Vector2(_marginX + _span * _i - _mod, -0.7f);
        }
        return _collection;
    }

    // 敵を削除
    private void DestroyEnemyies()
    {
        var _objs = GameObject.FindGameObjectsWithTag("quest_item");
        // Dead only fires the death animation; destruction and the wave count happen when the
        // enemy's OnDead message arrives.
        foreach(var _obj in _objs)
        {
            // Destroy命令。FadeOutしたい場合はここを変更。
            _obj.GetComponentList<SGEnemy>()[0].Dead();
            // コインエフェクト
            this.coinEffector.Play(_obj);
        }
    }

    // 敵の進行度計算
    private float CalcProgeress()
    {
        return (float)this.mProgress / (float)this.enemyAmount;
    }

    // 全ゲージを進行度に合わせて変える
    private void SetProgress(bool pIsAnimate)
    {
        var _progress = this.CalcProgeress();
        // The total gauge tracks waves spawned, not kills: after the third of ten waves dies it
        // shows 0.3.
        this.totalGauge.Set(_progress, pIsAnimate, ()=>
        {
        });
    }

    // プレイヤーステータスを進行度に合わせて変更
    private void SetPlayerStatus()
    {
        // 残りHPを減らす
        this.player.Hp -= this.mDamage;
        // 経験値を追加する
        this.player.Exp += this.mExp;
    }
}
