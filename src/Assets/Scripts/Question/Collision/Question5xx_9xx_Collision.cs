/*
 * Binds problems 561 to 959 to collision helpers through empty subclasses and constructor
 * arguments that choose which problem functions ClearChecker calls on enter and exit.
 */
using UnityEngine;

// 問題 561〜959 の当たり判定補助。付け先は問題の Start(または問題のプレハブ)、判定相手は既定で
// check_target → clear_target、clear_target / check_area → check_target(QuestionCollision 参照)

// ---- 判定相手に触れたら GameClear(相手)(問題に無ければ GameClear()) ----
public class Question561_Collision : ClearChecker {}	// プレハブ(問題の GameClear(相手) は何もしない)
public class Question562_Collision : ClearChecker {}	// プレハブ(同上)
public class Question563_Collision : ClearChecker {}	// プレハブ(同上)
public class Question564_Collision : ClearChecker {}	// プレハブ(同上)
public class Question915_Collision : ClearChecker {}	// clear_target

/// <summary>check_target が判定エリア(check_area)に触れたら GameClear()(Question89 と同じ)</summary>
public class Question958_Collision : Question89_Collision {}

/// <summary>無重力で、check_target(パーツ)にほかのパーツ以外が触れたら IsActive でなくなる(問題はすべて触れたらクリア)</summary>
public class Question594_Collision : Question184_Collision {}

// ---- 判定相手に触れるとカウント(CheckStart)、最後の相手が離れると中止(CheckEnd) ----
public class Question904_Collision : ClearChecker { public Question904_Collision() : base("CheckStart", "CheckEnd") {} }

// ---- 判定相手に触れている間はカウントを止め(ColliderStay)、離れるとカウント(ColliderExit) ----
public class Question914_Collision : ClearChecker { public Question914_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question929_Collision : ClearChecker { public Question929_Collision() : base("ColliderStay", "ColliderExit", true) {} }
public class Question959_Collision : ClearChecker { public Question959_Collision() : base("ColliderStay", "ColliderExit", true) {} }
