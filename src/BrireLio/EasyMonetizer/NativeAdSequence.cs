/*
 * Holds one native-ad sequence entry as a serializable value: a flag, an index, and primary and
 * secondary networks, with fixed Odin table widths on the first three columns.
 */
using System;
using Sirenix.OdinInspector;

namespace BrireLio.EasyMonetizer {

    [Serializable]
    public struct NativeAdSequence {
        /// <summary>
        /// NONE is 0, so a default entry names no network in either slot.
        /// </summary>
        public enum AdvertType {
            NONE = 0,

            FACEBOOKNATIVEAD = 1
        }

        [TableColumnWidth(30, resizable: false)]
        public bool Alt;

        [TableColumnWidth(50, resizable: false)]
        public int Index;

        [TableColumnWidth(180, resizable: false)]
        public AdvertType PrimaryNetwork;

        public AdvertType SecondaryNetwork;

        public NativeAdSequence(bool alt, int index, AdvertType primaryNetwork,
            AdvertType secondaryNetwork) {
            Alt = alt;
            Index = index;
            PrimaryNetwork = primaryNetwork;
            SecondaryNetwork = secondaryNetwork;
        }
    }
}
