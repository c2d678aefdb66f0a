/*
 * Binds a Java builder object so C# can configure it and get a Drawable back, routing every call
 * over JNI through the static _members table of class and method IDs. Level and ScaleGravity each
 * send one int, and ScaleWidth and ScaleHeight each send one float. Each argument goes in a
 * stack-allocated slot, the Java method is called non-virtually, and the returned object is
 * wrapped as a ScaleDrawableBuilder for chaining, e.g. new
 * ScaleDrawableBuilder().ScaleWidth(0.5f).ScaleHeight(0.5f).Build(). Build overrides the base
 * builder's method and is dispatched virtually. No builder settings are stored in managed fields.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox {
	/// <summary>
	/// <para>A helper class to create {android.graphics.drawable.LayerDrawable} with <code>ScaleDrawable</code> .</para>
	/// </summary>
	/// <java-name>
	/// top/defaults/drawabletoolbox/ScaleDrawableBuilder
	/// </java-name>
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/ScaleDrawableBuilder", DoNotGenerateAcw=true)]
	public sealed class ScaleDrawableBuilder : global::Top.Defaults.Drawabletoolbox.DrawableWrapperBuilder {

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// This class handle and ThresholdType below both come from _members, so they always
		/// describe the same pair of Java and managed types.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides who owns javaReference.
		/// </summary>
		internal ScaleDrawableBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ScaleDrawableBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java object is already attached, the constructor returns without creating
			// another.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Order matters: SetHandle adopts the new object's local reference before
				// FinishCreateInstance, which is passed this, completes construction.
				var __id = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (__id.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='ScaleDrawableBuilder']/method[@name='build' and count(parameter)=0]"
		[global::Android.Runtime.Register ("build", "()Landroid/graphics/drawable/Drawable;", "")]
		public override unsafe global::Android.Graphics.Drawables.Drawable Build ()
		{
			const string __id = "build.()Landroid/graphics/drawable/Drawable;";
			try {
				// Build uses virtual dispatch while the setters use non-virtual calls, so build
				// runs as implemented by the Java object's actual class. The result is wrapped as
				// a Drawable, or is null if Java returns null.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='ScaleDrawableBuilder']/method[@name='level' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("level", "(I)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder Level (int level)
		{
			// The key is the method name, a dot, then the JNI signature. "(I)" is one Java int, so
			// the int parameter's JniArgumentValue overload must be used.
			const string __id = "level.(I)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Level(10) stores 10 in slot 0 unchanged; no range is enforced here.
				__args [0] = new global::Java.Interop.JniArgumentValue (level);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='ScaleDrawableBuilder']/method[@name='scaleGravity' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("scaleGravity", "(I)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder ScaleGravity (int gravity)
		{
			const string __id = "scaleGravity.(I)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// The gravity value is passed through as given; this side neither checks nor
				// combines it.
				__args [0] = new global::Java.Interop.JniArgumentValue (gravity);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='ScaleDrawableBuilder']/method[@name='scaleHeight' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("scaleHeight", "(F)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder ScaleHeight (float scale)
		{
			const string __id = "scaleHeight.(F)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// ScaleHeight(0.25f) sends 0.25 as a Java float, matching the "(F)" in the key
				// above.
				__args [0] = new global::Java.Interop.JniArgumentValue (scale);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='ScaleDrawableBuilder']/method[@name='scaleWidth' and count(parameter)=1 and parameter[1][@type='float']]"
		[global::Android.Runtime.Register ("scaleWidth", "(F)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder ScaleWidth (float scale)
		{
			const string __id = "scaleWidth.(F)Ltop/defaults/drawabletoolbox/ScaleDrawableBuilder;";
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// This mirrors ScaleHeight with its own method key; slot 0 carries the width
				// scale.
				__args [0] = new global::Java.Interop.JniArgumentValue (scale);
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// Wrapping the returned handle keeps the chain typed as ScaleDrawableBuilder, so
				// Level or Build can follow.
				return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.ScaleDrawableBuilder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Per-type JNI table. Its Java class name must match the Register attribute, because every
		/// method above resolves its ID through it.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/ScaleDrawableBuilder", typeof (ScaleDrawableBuilder));
	}
}
