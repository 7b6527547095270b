/*
 * Returns the static path that the sharing code stored in filePath, or null until one is set.
 */
namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// 制作物(問題)の共有に使う画像を選ぶ
    /// 共有する側が画像を書き出したパスをfilePathに入れておく
    /// </summary>
    public class SNSQuestionShareImageSelector : SNSImageSelector
    {
        public static string filePath { get; set; }

        public override string GetImagePath()
        {
            return filePath;
        }
    }
}
