/*
 * Fills a share-text template with the currently selected craft's title, ID and user name,
 * replacing every occurrence of each tag.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// SNS投稿文をテンプレートから作る
    /// テンプレートの{TITLE}、{CRAFT_ID}、{USER}を、選択中の制作物の情報に置き換える
    /// </summary>
    public class SNSTextGenerator : MonoBehaviour
    {
        const string TAG_TITLE = "{TITLE}";
        const string TAG_CRAFT_ID = "{CRAFT_ID}";
        const string TAG_USER = "{USER}";

        public string GenerateWithTemplate(string template)
        {
            CraftDataInfo info = SceneStraideData.SelectCraftDataInfo;

            // For example, "{TITLE} #{CRAFT_ID}" with title Bridge and ID 42 becomes "Bridge #42".
            return template
                .Replace(TAG_TITLE, info.CraftTitle)
                .Replace(TAG_CRAFT_ID, info.CraftID.ToString())
                .Replace(TAG_USER, info.CraftUserName);
        }
    }
}
