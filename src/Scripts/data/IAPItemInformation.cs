/*
 * Describes one in-app purchase item as an asset: store SKU, price, consumable or not, display
 * texts and thumbnail, plus an ApplyType with lists of stages and string parameters kept beside
 * it.
 */
using jp.co.zenvelia.resman.res;
using System.Collections.Generic;
using UnityEngine;

namespace jp.co.lanvivia.physics.data
{
    public class IAPItemInformation : ScriptableObject
    {
        public enum PurchaseType
        {
            Consumable,
            NonConsumable,
        };

        public enum ApplyType
        {
            UnlockStage,
            RemoveAds,
            AddPoint,
        };

        public string itemName;
        public string displayedItemName;
        public PurchaseType consumeType;
        public string sku;
        /// <summary>
        /// Unsigned, so a price cannot be negative.
        /// </summary>
        public uint price;
        [Multiline]
        public string itemDescription;
        [Multiline]
        public string freeDescription;
        public AssetInformation thumbnail;
        public ApplyType applyType;
        /// <summary>
        /// Defaults to opaque black.
        /// </summary>
        public Color frameColor = new Color(0, 0, 0, 1);
        public List<StageInformation> applyUnlockStage = new List<StageInformation>();
        public List<string> applyOtherParams = new List<string>();
    }
}
