using UnityEngine;

/// <summary>
/// InfiniteScrollのアイテムを設定するコンポーネント(InfiniteScrollと同じオブジェクトに付ける)
/// </summary>
public interface IInfiniteScrollSetup
{
	/// <summary>
	/// 全アイテムの生成後に呼ばれる
	/// </summary>
	void OnPostSetupItems();

	/// <summary>
	/// アイテムの内容を更新する
	/// </summary>
	/// <param name="_itemCount">リストのIndex番号</param>
	/// <param name="_obj">リストのオブジェクト</param>
	/// <param name="isFront">前方に追加されたアイテムか</param>
	void OnUpdateItem(int _itemCount, RectTransform _obj, bool isFront);
}
