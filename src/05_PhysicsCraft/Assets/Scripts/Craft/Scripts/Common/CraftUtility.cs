/*
 * Keeps the craft sprites loaded for the whole craft session and tears the craft side down on the
 * return to the main game. InitializeSprites fills the shared array. RemoveStartupCraft destroys
 * the StartupManager object, then runs RemoveCraftManagers, which releases the managers and drops
 * the array.
 */
using UnityEngine;

namespace jp.co.lanvivia.physics.craft
{
    /// <summary>
    /// クラフトの開始・終了の共通処理
    /// </summary>
    public static class CraftUtility
    {
        /// <summary>  クラフトで使うスプライトの置き場  </summary>
        private const string CRAFT_SPRITE_PATH = "Sprite/Craft";

        /// <summary>  クラフト中は読み込んだままにしておくスプライト  </summary>
        private static Sprite[] m_Sprites;

        /// <summary>
        /// クラフトで使うスプライトを読み込んでおく
        /// </summary>
        public static void InitializeSprites()
        {
            // Later calls keep the sprites already loaded. Only RemoveCraftManagers clears the
            // array, so the next call after it loads them again.
            if (m_Sprites != null)
            {
                return;
            }
            m_Sprites = Resources.LoadAll<Sprite>(CRAFT_SPRITE_PATH);
        }

        /// <summary>
        /// クラフトのマネージャー類を破棄する(Q 本体に戻る時)
        /// </summary>
        public static void RemoveCraftManagers()
        {
            ThumbnailManager.CancelAllQueue();
            ThumbnailManager.Release();
            CraftDataManager.Release();
            CraftConnectManager.Release();

            // The array is dropped first so that UnloadUnusedAssets can free the sprites, which
            // this reference would otherwise keep in use.
            m_Sprites = null;
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Q 本体の上で開いたクラフト(StartupManager)を片付ける
        /// </summary>
        public static void RemoveStartupCraft()
        {
            var startup = Object.FindObjectOfType<StartupManager>();
            if (startup != null)
            {
                Object.Destroy(startup.gameObject);
            }

            RemoveCraftManagers();
        }
    }
}
