/*
 * Describes an extra unlock entry: its names, a Condition whose enum has one member, two multiline
 * texts, a thumbnail reference and a frame colour.
 */
using jp.co.zenvelia.resman.res;
using UnityEngine;

namespace jp.co.lanvivia.physics.data
{
    public class ExtUnlockCondition : ScriptableObject
    {
        public enum Condition
        {
            SNS_5Posts,
        }

        public string itemName;
        public string displayedItemName;
        public Condition condition;
        [Multiline]
        public string topDescription;
        [Multiline]
        public string bottomDescription;
        public AssetInformation thumbnail;
        /// <summary>
        /// Defaults to opaque black.
        /// </summary>
        public Color frameColor = new Color(0, 0, 0, 1);
    }
}
