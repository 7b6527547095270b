/*
 * Holds one question's uid, shown number, prefab and thumbnail references, a collabo flag and
 * titles in ten languages. GetQuestionTextBySystemLanguage picks one title from the device
 * language through a static lookup table shared by every instance.
 */
using jp.co.zenvelia.resman.res;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.data
{
    public class QuestionInformation : ScriptableObject
    {
        public uint questionUID;
        public int displayedQuestionId;
        public AssetInformation questionPrefabInformation;
        public bool collabo;
        public AssetInformation thumbnail;
        [Multiline]
        public string titleJa;
        [Multiline]
        public string titleEn;
        [Multiline]
        public string titleFr;
        [Multiline]
        public string titleIt;
        [Multiline]
        public string titleDe;
        [Multiline]
        public string titleEs;
        [Multiline]
        public string titlePr;
        [Multiline]
        public string titleZh;
        [Multiline]
        public string titleTw;
        [Multiline]
        public string titleKr;

        /// <summary>
        /// Built on first use and then kept for the life of the process; only "ja_JP" is mapped.
        /// </summary>
        static Dictionary<string, int> SystemLanguageTable = null;

        public string GetQuestionTextBySystemLanguage()
        {
            // A null language skips the lookup and returns titleEn.
            var systemLanguage = SystemLanguageManager.GetDeviceLanguage();

            if (systemLanguage != null)
            {
                if (SystemLanguageTable == null)
                {
                    SystemLanguageTable = new Dictionary<string, int>(1)
                {
                    {"ja_JP", 0},
                };
                }

                int langId;
                // Any code missing from the table, such as "fr_FR", falls through to titleEn, so
                // the other title fields are not read here.
                if (SystemLanguageTable.TryGetValue(systemLanguage, out langId))
                {
                    switch (langId)
                    {
                        case 0:
                            return titleJa;
                        default:
                            break;
                    }
                }
            }

            return titleEn;
        }
    }
}
