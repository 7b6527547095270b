/*
 * Picks an index with a chance proportional to its weight: it draws a number below the total and
 * subtracts the weights in turn. With the default weights the total is 100; a draw of 27 passes 10
 * and 15, leaving 2, which is below 20, so index 2 (R) is returned.
 */
using UnityEngine;

/// <summary>
/// 重み付きの抽選器（ガチャ）。
/// DrawTypeの順に重みを持ち、Get()で当たった種類の番号を返す。
/// </summary>
public class ProbabilityLot : MonoBehaviour
{
    /// <summary>
    /// 抽選される種類（レアな順）
    /// </summary>
    public enum DrawType
    {
        SR,
        HR,
        R,
        HN,
        N
    }

    // 種類ごとの重み（DrawTypeの順）
    public int[] weights = new int[] { 10, 15, 20, 25, 30 };

    /// <summary>
    /// 抽選する
    /// </summary>
    /// <returns>当たった種類（DrawTypeの番号）</returns>
    public int Get()
    {
        int _total = 0;
        for (int i = 0; i < weights.Length; i++)
        {
            _total += weights[i];
        }

        int _rand = Random.Range(0, _total);
        for (int i = 0; i < weights.Length; i++)
        {
            if (_rand < weights[i])
            {
                return i;
            }
            _rand -= weights[i];
        }
        return weights.Length - 1;
    }
}
