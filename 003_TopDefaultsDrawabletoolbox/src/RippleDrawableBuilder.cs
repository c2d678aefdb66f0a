/*
 * Binds a Java builder that produces a Drawable, forwarding each managed call over JNI through the
 * static _members table of class and method IDs. Color, ColorStateList and Radius each send one
 * argument to their Java method non-virtually and wrap the returned object as a
 * RippleDrawableBuilder so that calls chain, for example new
 * RippleDrawableBuilder().Radius(8).Build(). Build overrides the base builder's method and is the
 * only call here dispatched virtually, returning the finished Drawable.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox {
	/// <summary>
	/// <para>A helper class to create {android.graphics.drawable.LayerDrawable} with <code>RippleDrawable</code> .</para>
	/// </summary>
	/// <java-name>
	/// top/defaults/drawabletoolbox/RippleDrawableBuilder
	/// </java-name>
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/RippleDrawableBuilder", DoNotGenerateAcw=true)]
	public sealed class RippleDrawableBuilder : global::Top.Defaults.Drawabletoolbox.DrawableWrapperBuilder {

		internal static new IntPtr class_ref {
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

		internal RippleDrawableBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RippleDrawableBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Stops here when a Java object is already attached, so the constructor never creates
			// a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// FinishCreateInstance is handed this, so SetHandle must first adopt the new Java
				// object's reference.
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RippleDrawableBuilder']/method[@name='build' and count(parameter)=0]"
		[global::Android.Runtime.Register ("build", "()Landroid/graphics/drawable/Drawable;", "")]
		public override unsafe global::Android.Graphics.Drawables.Drawable Build ()
		{
			// Key for the Java build method: it takes no parameters and returns a Drawable, so no
			// argument array is built.
			const string __id = "build.()Landroid/graphics/drawable/Drawable;";
			try {
				// This uses virtual JNI dispatch, so the most-derived Java implementation of build
				// on the actual object runs, which matches the C# override. A null argument
				// pointer fits the empty signature.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				// A null Java result comes back as null.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RippleDrawableBuilder']/method[@name='color' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("color", "(I)Ltop/defaults/drawabletoolbox/RippleDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.RippleDrawableBuilder Color (int color)
		{
			const string __id = "color.(I)Ltop/defaults/drawabletoolbox/RippleDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The int is passed unchanged as a JNI int; no conversion happens on this side.
				__args [0] = new global::Java.Interop.JniArgumentValue (color);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.RippleDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RippleDrawableBuilder']/method[@name='colorStateList' and count(parameter)=1 and parameter[1][@type='android.content.res.ColorStateList']]"
		[global::Android.Runtime.Register ("colorStateList", "(Landroid/content/res/ColorStateList;)Ltop/defaults/drawabletoolbox/RippleDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.RippleDrawableBuilder ColorStateList (global::Android.Content.Res.ColorStateList colorStateList)
		{
			const string __id = "colorStateList.(Landroid/content/res/ColorStateList;)Ltop/defaults/drawabletoolbox/RippleDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null list becomes a zero handle, which Java sees as null.
				__args [0] = new global::Java.Interop.JniArgumentValue ((colorStateList == null) ? IntPtr.Zero : ((global::Java.Lang.Object)colorStateList).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.RippleDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Holds the managed ColorStateList alive until the call returns, so its Java
				// reference stays valid while slot 0 points at it.
				GC.KeepAlive (colorStateList);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RippleDrawableBuilder']/method[@name='radius' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("radius", "(I)Ltop/defaults/drawabletoolbox/RippleDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.RippleDrawableBuilder Radius (int radius)
		{
			const string __id = "radius.(I)Ltop/defaults/drawabletoolbox/RippleDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Radius(8) puts 8 in slot 0. The signature "(I)" requires the int overload of
				// JniArgumentValue, which the int parameter selects.
				__args [0] = new global::Java.Interop.JniArgumentValue (radius);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The returned handle is wrapped as a RippleDrawableBuilder, which lets Radius be
				// chained with Color or Build.
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.RippleDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Per-type JNI table named after the Java class; Build, every setter and the constructor
		/// read class and method IDs from it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/RippleDrawableBuilder", typeof (RippleDrawableBuilder));
	}
}
