/*
 * Shows exactly one of the step objects at a time, starting with the first, and clears the stage
 * when the last step is reached.
 */
using UnityEngine;

/// <summary>
/// ヤライデカガチャの演出。
/// ToNext()のたびに演出が一段階進み、最後の段階まで進むとステージクリア。
/// </summary>
public class YaraidekaGachaAnimationController : MonoBehaviour
{
    private static YaraidekaGachaAnimationController mInstance;

    public static YaraidekaGachaAnimationController Instance
    {
        get
        {
            // Looked up in the scene on first use and cached. The property returns null if no such
            // component exists.
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<YaraidekaGachaAnimationController>();
            }
            return mInstance;
        }
    }

    // 段階ごとの表示（0番目が最初の状態）
    public GameObject[] steps;

    // 今の段階
    private int mStep;

    void Start()
    {
        Show(0);
    }

    /// <summary>
    /// 次の段階へ進める
    /// </summary>
    public void ToNext()
    {
        // On the last step, further calls do nothing, so GameClear runs once until Reset. For
        // example, with three steps the calls go 0→1, then 1→2, which clears.
        if (mStep >= steps.Length - 1) return;

        Show(mStep + 1);

        // 最後まで進んだらクリア
        if (mStep == steps.Length - 1)
        {
            // Needs an object tagged quest_main that carries a QuestionJudgeManager.
            GameObject _question = GameObject.FindGameObjectWithTag("quest_main");
            _question.GetComponent<QuestionJudgeManager>().GameClear();
        }
    }

    /// <summary>
    /// 最初の段階に戻す
    /// </summary>
    public void Reset()
    {
        Show(0);
    }

    private void Show(int pStep)
    {
        mStep = pStep;
        for (int i = 0; i < steps.Length; i++)
        {
            steps[i].SetActive(i == mStep);
        }
    }
}
