/*
 * Holds one rewarded-ad sequence entry as a serializable value that pairs a flag and an index with
 * primary and secondary networks, laid out for an Odin Inspector table.
 */
using System;
using Sirenix.OdinInspector;

namespace BrireLio.EasyMonetizer {

    [Serializable]
    public struct RewardedAdSequence {
        /// <summary>
        /// Values are numbered explicitly and start at 3 after NONE, so renumbering one would remap
        /// entries already stored as integers by serialization.
        /// </summary>
        public enum AdvertType {
            NONE = 0,

            FACEBOOKREWARDEDVIDEO = 3,
            LEADBOLTREWARDEDVIDEO = 4,
            UNTIYADSREWARDEDVIDEO = 5,
            VUNGLEREWARDEDVIDEO = 6
        }

        [TableColumnWidth(30, resizable: false)]
        public bool Alt;

        [TableColumnWidth(50, resizable: false)]
        public int Index;

        [TableColumnWidth(180, resizable: false)]
        public AdvertType PrimaryNetwork;

        public AdvertType SecondaryNetwork;

        public RewardedAdSequence(bool alt, int index, AdvertType primaryNetwork,
            AdvertType secondaryNetwork) {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }
}
