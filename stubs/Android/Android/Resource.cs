// Stands in for Mono.Android's Android.Resource (android.R): the framework's own resource ids,
// named "android:..." in ResourceIdManager.
using Android.Runtime;

namespace Android
{
    public partial class Resource
    {
        public partial class Id
        {
            /// <summary>
            /// Mono.Android's framework ids are constants in the 0x01 package; these are assigned
            /// at run time by ResourceIdManager, in the app's 0x7f range.
            /// </summary>
            public static int Content = ResourceIdManager.GetId("id", "android:content");
            public static int Text1 = ResourceIdManager.GetId("id", "android:text1");
            public static int Button1 = ResourceIdManager.GetId("id", "android:button1");
            public static int Button2 = ResourceIdManager.GetId("id", "android:button2");
            public static int Button3 = ResourceIdManager.GetId("id", "android:button3");
            public static int Message = ResourceIdManager.GetId("id", "android:message");
            public static int Title = ResourceIdManager.GetId("id", "android:title");
        }

        public partial class Attribute
        {
            public static int StateChecked = ResourceIdManager.GetId("attr", "android:state_checked");
            public static int ProgressBarStyleHorizontal = ResourceIdManager.GetId("attr", "android:progressBarStyleHorizontal");
        }

        /// <summary>
        /// The framework's list item layouts: each is one text view of id Text1.
        /// </summary>
        public partial class Layout
        {
            public static int SimpleListItem1 = ResourceIdManager.GetId("layout", "android:simple_list_item_1");
            public static int SimpleSpinnerItem = ResourceIdManager.GetId("layout", "android:simple_spinner_item");
            public static int SimpleSpinnerDropDownItem = ResourceIdManager.GetId("layout", "android:simple_spinner_dropdown_item");
        }
    }
}
