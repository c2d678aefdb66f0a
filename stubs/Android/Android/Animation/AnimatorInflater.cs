// Stands in for android.animation.AnimatorInflater: an animator from an animator resource
// (<objectAnimator>, <animator> or <set>).
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;

namespace Android.Animation
{
    public class AnimatorInflater : Java.Lang.Object
    {
        public static Animator LoadAnimator(Context context, int id) => Create(ResourceStore.Xml(id) ?? throw new Resources.NotFoundException("Resource ID #0x" + id.ToString("x")));

        /// <summary>
        /// Only propertyName, valueFrom, valueTo and duration are read here. The Android inflater
        /// also reads attributes such as interpolator, startOffset, repeatCount and a set's
        /// ordering.
        /// </summary>
        private static Animator Create(XElement element)
        {
            Animator animator;
            if (element.Name.LocalName == "set")
            {
                var set = new AnimatorSet();
                set.Children.AddRange(element.Elements().Select(Create));
                animator = set;
            }
            else
            {
                animator = new ObjectAnimator
                {
                    PropertyName = (string)element.Attribute(ResourceStore.AndroidNs + "propertyName"),
                    Values = new[] { "valueFrom", "valueTo" }.Select(a => (string)element.Attribute(ResourceStore.AndroidNs + a)).Where(v => v != null).Select(v => float.Parse(ResourceStore.Resolve(v), CultureInfo.InvariantCulture)).ToArray()
                };
            }

            var duration = (string)element.Attribute(ResourceStore.AndroidNs + "duration");
            if (duration != null)
            {
                animator.Duration = long.Parse(ResourceStore.Resolve(duration), CultureInfo.InvariantCulture);
            }

            return animator;
        }
    }
}
