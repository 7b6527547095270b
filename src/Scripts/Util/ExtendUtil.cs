/*
 * Small helpers for GameObjects, strings, time and vectors: finding a Rigidbody2D up the
 * hierarchy, recoloring sprites, toggling collisions between two object trees, reading an integer
 * from text, Unix time, and angle and vector math.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

/// <summary>
/// 拡張メソッドと便利関数
/// </summary>
public static class ExtendUtil
{
	/// <summary>
	/// 自身か、一番近い親のRigidbody2Dを返す
	/// </summary>
	public static Rigidbody2D GetRigidbody( this GameObject _obj )
	{
		return _obj.GetComponentInParent<Rigidbody2D>();
	}

	/// <summary>
	/// 自身と子のSpriteRendererすべてに色を設定
	/// </summary>
	public static void SetColor( this GameObject _obj, Color _color )
	{
		// GetComponentsInChildren skips inactive children by default, so their sprites keep their
		// old color.
		foreach( SpriteRenderer _renderer in _obj.GetComponentList<SpriteRenderer>() ){
			_renderer.color = _color;
		}
	}

	/// <summary>
	/// 自身と子のコンポーネントを取得
	/// </summary>
	public static T[] GetComponentList<T>( this GameObject _obj )
	{
		return _obj.GetComponentsInChildren<T>();
	}

	/// <summary>
	/// ゲーム中(問題が読み込まれて動いている)か。プレハブ単体の確認中はfalse
	/// </summary>
	public static bool IsInGame()
	{
		GameObject _quest = GameObject.FindGameObjectWithTag("quest_main");
		return _quest != null && _quest.GetComponent<QuestionBase>() != null;
	}

	/// <summary>
	/// 2つのオブジェクト(子を含む)のコライダー同士の衝突を無視する
	/// </summary>
	public static void IgnoreChildlenCollisions( this GameObject _a, GameObject _b, bool _ignore = true )
	{
		// Includes inactive colliders and pairs every collider of _a with every collider of _b;
		// passing false restores those collisions.
		foreach( Collider2D _colA in _a.GetComponentsInChildren<Collider2D>(true) ){
			foreach( Collider2D _colB in _b.GetComponentsInChildren<Collider2D>(true) ){
				Physics2D.IgnoreCollision(_colA, _colB, _ignore);
			}
		}
	}

	/// <summary>
	/// 文字列中の数字を取り出す("c3" → 3)
	/// </summary>
	public static int GetIntFormString( this string _str )
	{
		// Takes the first run of digits, with an optional leading minus. For example, "a-12b5"
		// gives -12, and text with no digits gives 0. More digits than an int holds make int.Parse
		// throw.
		Match _match = Regex.Match(_str, @"-?\d+");
		return _match.Success ? int.Parse(_match.Value) : 0;
	}

	/// <summary>
	/// nullでなければアクティブを切り替える
	/// </summary>
	public static void SetObjectActive( this GameObject _obj, bool _active )
	{
		if( _obj != null ){
			_obj.SetActive(_active);
		}
	}

	/// <summary>
	/// UNIX時間(秒)に変換
	/// </summary>
	public static long ToUnixTime( this DateTime _time )
	{
		// ToUniversalTime treats an Unspecified time as local before converting; 10 seconds after
		// 1970-01-01 00:00 UTC gives 10.
		return new DateTimeOffset(_time.ToUniversalTime()).ToUnixTimeSeconds();
	}

	/// <summary>
	/// 0度からのずれ(0〜180度)
	/// </summary>
	public static float CorrectRotation( float _angle )
	{
		// DeltaAngle wraps to the shortest signed difference, so 350 gives 10 and -270 gives 90.
		return Mathf.Abs(Mathf.DeltaAngle(0.0f, _angle));
	}

	/// <summary>
	/// _toから自身への向きのベクトル
	/// </summary>
	public static Vector2 GetVectorBetweenCoords( this Vector2 _from, Vector2 _to )
	{
		// For example, from (3,4) with to (1,1) gives (2,3).
		return _from - _to;
	}
}
