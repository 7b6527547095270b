/*
 * Runs at startup of the craft section: prepares sprites, then logs in; on success it loads
 * category tags and opens the main menu on the ranking page, and on failure it fades out, removes
 * the craft managers and returns to the 01_Q_Main scene.
 */
using jp.co.lanvivia.physics.craft.define;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace jp.co.lanvivia.physics.craft
{
    public class InitializeManager : MonoBehaviour
    {
        private void Start()
        {
            CraftUtility.InitializeSprites();
            CraftConnectManager.Instance.Login(f =>
            {
                if (f)
                {
                    CategoryTagManager.Initialize(() =>
                    {
                        // These scene-crossing values are set before LoadScene so the menu can
                        // read them on arrival; MainMenuManager.Init picks its first page from
                        // NextMenuPage.
                        SceneStraideData.NextMenuPage = MENU_PAGE.RANKING;
                        SceneStraideData.PrevRankingList = null;
                        SceneManager.LoadScene("01_CraftMainMenu");
                    });
                }
                else
                {
                    FadeManager.StartFadeOut(() =>
                    {
                        CraftUtility.RemoveCraftManagers();
                        SceneManager.LoadScene("01_Q_Main");
                    });
                }
            });
        }
    }
}
