using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox {
	/// <summary>
	/// Base of the builders that wrap one drawable (Ripple, Rotate, Scale). Each subclass
	/// overrides Build, which is abstract on the Java side too.
	/// </summary>
	// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='DrawableWrapperBuilder']"
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/DrawableWrapperBuilder", DoNotGenerateAcw=true)]
	public abstract class DrawableWrapperBuilder : global::Java.Lang.Object {
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/DrawableWrapperBuilder", typeof (DrawableWrapperBuilder));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected DrawableWrapperBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='DrawableWrapperBuilder']/method[@name='build' and count(parameter)=0]"
		[Register ("build", "()Landroid/graphics/drawable/Drawable;", "GetBuildHandler")]
		public abstract global::Android.Graphics.Drawables.Drawable Build ();
	}
}
