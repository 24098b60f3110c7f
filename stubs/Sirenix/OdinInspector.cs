// Stand-in for the Odin Inspector attributes used in src/. They only lay out the editor, so they
// hold no behaviour; the named arguments are those the scripts pass.
using System;

namespace Sirenix.OdinInspector {
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public class GroupAttribute : Attribute {
        /// <summary>
        /// The group id and the other constructor arguments in this stub are dropped, and nothing
        /// is laid out. Odin's attributes keep their arguments, such as the group id, for its
        /// inspector to read.
        /// </summary>
        public GroupAttribute(string groupId) {
        }
    }

    public sealed class VerticalGroupAttribute : GroupAttribute {
        public VerticalGroupAttribute(string groupId) : base(groupId) {
        }

        public float PaddingTop { get; set; }
        public float PaddingBottom { get; set; }
    }

    public sealed class BoxGroupAttribute : GroupAttribute {
        public BoxGroupAttribute(string groupId) : base(groupId) {
        }
    }

    public sealed class FoldoutGroupAttribute : GroupAttribute {
        public FoldoutGroupAttribute(string groupId) : base(groupId) {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ShowIfAttribute : Attribute {
        public ShowIfAttribute(string memberName) {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class MultiLinePropertyAttribute : Attribute {
        public MultiLinePropertyAttribute(int lines) {
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class ListDrawerSettingsAttribute : Attribute {
        public bool Expanded { get; set; }
        public bool ShowIndexLabels { get; set; }
        public bool DraggableItems { get; set; }
        public string ListElementLabelName { get; set; }
        public bool ShowPaging { get; set; }
        public int NumberOfItemsPerPage { get; set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TableColumnWidthAttribute : Attribute {
        public TableColumnWidthAttribute(int width, bool resizable = true) {
        }
    }
}
