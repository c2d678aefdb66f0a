/*
 * Binds a Java builder object: each managed call crosses JNI to the Java method of the same name
 * through the static _members table, which caches the class handle and method IDs. FromDegrees,
 * ToDegrees, PivotX and PivotY each send one float in a stack-allocated argument slot, call
 * non-virtually and wrap the returned object as a RotateDrawableBuilder, so a chain like new
 * RotateDrawableBuilder().FromDegrees(0f).ToDegrees(90f).Build() works. Build overrides the base
 * builder's method and dispatches virtually to return the resulting Drawable. Settings are held
 * only by the Java object behind Handle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox {
	/// <summary>
	/// <para>A helper class to create {android.graphics.drawable.LayerDrawable} with <code>RotateDrawable</code> .</para>
	/// </summary>
	/// <java-name>
	/// top/defaults/drawabletoolbox/RotateDrawableBuilder
	/// </java-name>
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/RotateDrawableBuilder", DoNotGenerateAcw=true)]
	public sealed class RotateDrawableBuilder : global::Top.Defaults.Drawabletoolbox.DrawableWrapperBuilder {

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

		/// <summary>
		/// Adopts an existing Java object instead of creating one; transfer says who owns
		/// javaReference afterwards.
		/// </summary>
		internal RotateDrawableBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe RotateDrawableBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The wrapper is already bound to a Java object, so creation is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Java object comes from the no-argument constructor "()V". SetHandle must
				// adopt its local reference before FinishCreateInstance is called with this.
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RotateDrawableBuilder']/method[@name='build' and count(parameter)=0]"
		[global::Android.Runtime.Register ("build", "()Landroid/graphics/drawable/Drawable;", "")]
		public override unsafe global::Android.Graphics.Drawables.Drawable Build ()
		{
			const string __id = "build.()Landroid/graphics/drawable/Drawable;";
			try {
				// Unlike the setters, this uses virtual JNI dispatch, so the build provided by the
				// object's actual Java class is the one that runs.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RotateDrawableBuilder']/method[@name='fromDegrees' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("fromDegrees", "(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder FromDegrees (float degree)
		{
			// The "(F)" in this key means one Java float. The C# float parameter picks the
			// matching JniArgumentValue overload, and the two must agree.
			const string __id = "fromDegrees.(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// FromDegrees(0f) stores 0.0 in slot 0; the value is sent as given, with no range
				// check or wrapping here.
				__args [0] = new global::Java.Interop.JniArgumentValue (degree);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RotateDrawableBuilder']/method[@name='pivotX' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("pivotX", "(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder PivotX (float x)
		{
			const string __id = "pivotX.(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// PivotX(0.5f) sends 0.5 as given; the Java method decides what the number means.
				__args [0] = new global::Java.Interop.JniArgumentValue (x);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The returned builder handle is wrapped so that PivotX can be followed by PivotY
				// or Build in one chain.
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RotateDrawableBuilder']/method[@name='pivotY' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("pivotY", "(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder PivotY (float y)
		{
			const string __id = "pivotY.(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// This uses the same single-float slot as PivotX; only the method key differs.
				__args [0] = new global::Java.Interop.JniArgumentValue (y);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='RotateDrawableBuilder']/method[@name='toDegrees' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("toDegrees", "(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder ToDegrees (float degree)
		{
			const string __id = "toDegrees.(F)Ltop/defaults/drawabletoolbox/RotateDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// ToDegrees(90f) stores 90.0 in slot 0; nothing here relates it to the FromDegrees
				// value.
				__args [0] = new global::Java.Interop.JniArgumentValue (degree);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.RotateDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Per-type JNI table keyed by the Java class name. It must name the same class as the
		/// Register attribute, since every call above resolves its IDs through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/RotateDrawableBuilder", typeof (RotateDrawableBuilder));
	}
}
