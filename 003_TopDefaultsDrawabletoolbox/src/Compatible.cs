/*
 * Lets C# call static Java helpers that set properties on GradientDrawable, RotateDrawable and
 * RippleDrawable objects. Each wrapper follows one path: each argument becomes a JniArgumentValue,
 * with a null object sent as a zero handle. The two values go into a stack-allocated buffer, and
 * the static method is invoked through _members by its Java name joined to its JNI signature.
 * After the call, GC.KeepAlive holds the managed object arguments until Java is done with their
 * handles. SetColors alone also copies an int array into Java and back.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox
{
	// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']"
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/CompatibleKt", DoNotGenerateAcw=true)]
	public sealed partial class CompatibleKt : global::Java.Lang.Object {
		/// <summary>
		/// Handle of the Java class, taken from the same peer type that the static invocations
		/// below go through.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this wrapper's Java class and managed type to
		/// the Java.Lang.Object base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Binds the Java class name to this type once; every static call below resolves its Java
		/// method through this object.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/CompatibleKt", typeof (CompatibleKt));

		/// <summary>
		/// Used when the runtime already holds a Java reference of this class; transfer says who
		/// owns it.
		/// </summary>
		internal CompatibleKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setColors' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='int[]']]"
		[Register ("setColors", "(Landroid/graphics/drawable/GradientDrawable;[I)V", "")]
		public static unsafe void SetColors (global::Android.Graphics.Drawables.GradientDrawable drawable, int[] value)
		{
			// Copies the managed array into a new Java int[] of the same length, so {a, b, c}
			// becomes a three-element Java array; the Java method works on this copy rather than
			// on value.
			IntPtr native_value = global::Android.Runtime.JNIEnv.NewArray (value);
			// The try ensures the copy-back and release in finally run even if the Java call
			// throws.
			try {
				// Two slots, one per Java parameter in signature order; stack memory goes away
				// when the method returns, so nothing needs releasing.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null drawable is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
				__args [1] = new JniArgumentValue (native_value);
				_members.StaticMethods.InvokeVoidMethod ("setColors.(Landroid/graphics/drawable/GradientDrawable;[I)V", __args);
			} finally {
				if (value != null) {
					// Writes the Java array's contents back into value, so changes made on the
					// Java side appear in the caller's array, then frees the local reference that
					// NewArray returned.
					global::Android.Runtime.JNIEnv.CopyArray (native_value, value);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
					// Keeps both managed arguments reachable until the call and the copy-back have
					// finished.
					GC.KeepAlive (drawable);
					GC.KeepAlive (value);
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setDrawable' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.RotateDrawable'] and parameter[2][@type='android.graphics.drawable.Drawable']]"
		[Register ("setDrawable", "(Landroid/graphics/drawable/RotateDrawable;Landroid/graphics/drawable/Drawable;)V", "")]
		public static unsafe void SetDrawable (global::Android.Graphics.Drawables.RotateDrawable rotateDrawable, global::Android.Graphics.Drawables.Drawable drawable)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			// Both arguments are object handles, and either may be null; the order must follow the
			// signature, RotateDrawable first.
			__args [0] = new JniArgumentValue (rotateDrawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) rotateDrawable).Handle);
			__args [1] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			_members.StaticMethods.InvokeVoidMethod ("setDrawable.(Landroid/graphics/drawable/RotateDrawable;Landroid/graphics/drawable/Drawable;)V", __args);
			// Without these, a wrapper whose last managed use was reading .Handle could be
			// collected while Java still uses that handle.
			GC.KeepAlive (rotateDrawable);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setFromDegrees' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.RotateDrawable'] and parameter[2][@type='float']]"
		[Register ("setFromDegrees", "(Landroid/graphics/drawable/RotateDrawable;F)V", "")]
		public static unsafe void SetFromDegrees (global::Android.Graphics.Drawables.RotateDrawable rotateDrawable, float value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (rotateDrawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) rotateDrawable).Handle);
			// The float goes by value; F in the signature must match this parameter type, or JNI
			// will not find the method.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setFromDegrees.(Landroid/graphics/drawable/RotateDrawable;F)V", __args);
			// Only the object argument needs KeepAlive, since a float has no managed wrapper to
			// collect.
			GC.KeepAlive (rotateDrawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setGradientRadius' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='float']]"
		[Register ("setGradientRadius", "(Landroid/graphics/drawable/GradientDrawable;F)V", "")]
		public static unsafe void SetGradientRadius (global::Android.Graphics.Drawables.GradientDrawable drawable, float value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// Float radius passed unchanged; the F in the signature must stay in step with the C#
			// float parameter.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setGradientRadius.(Landroid/graphics/drawable/GradientDrawable;F)V", __args);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setGradientRadiusType' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='int']]"
		[Register ("setGradientRadiusType", "(Landroid/graphics/drawable/GradientDrawable;I)V", "")]
		public static unsafe void SetGradientRadiusType (global::Android.Graphics.Drawables.GradientDrawable drawable, int value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setGradientRadiusType.(Landroid/graphics/drawable/GradientDrawable;I)V", __args);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setInnerRadius' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='int']]"
		[Register ("setInnerRadius", "(Landroid/graphics/drawable/GradientDrawable;I)V", "")]
		public static unsafe void SetInnerRadius (global::Android.Graphics.Drawables.GradientDrawable drawable, int value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setInnerRadius.(Landroid/graphics/drawable/GradientDrawable;I)V", __args);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setInnerRadiusRatio' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='float']]"
		[Register ("setInnerRadiusRatio", "(Landroid/graphics/drawable/GradientDrawable;F)V", "")]
		public static unsafe void SetInnerRadiusRatio (global::Android.Graphics.Drawables.GradientDrawable drawable, float value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// Same shape as SetInnerRadius, except the second slot carries a float, so the
			// signature ends in F rather than I.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setInnerRadiusRatio.(Landroid/graphics/drawable/GradientDrawable;F)V", __args);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setOrientation' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='android.graphics.drawable.GradientDrawable.Orientation']]"
		[Register ("setOrientation", "(Landroid/graphics/drawable/GradientDrawable;Landroid/graphics/drawable/GradientDrawable$Orientation;)V", "")]
		public static unsafe void SetOrientation (global::Android.Graphics.Drawables.GradientDrawable drawable, global::Android.Graphics.Drawables.GradientDrawable.Orientation value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// The orientation is a Java object, so it travels as an object handle rather than as a
			// number; null sends Java null.
			__args [1] = new JniArgumentValue (value == null ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
			_members.StaticMethods.InvokeVoidMethod ("setOrientation.(Landroid/graphics/drawable/GradientDrawable;Landroid/graphics/drawable/GradientDrawable$Orientation;)V", __args);
			// Both arguments here are wrapped Java objects, so each needs KeepAlive.
			GC.KeepAlive (drawable);
			GC.KeepAlive (value);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setPivotX' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.RotateDrawable'] and parameter[2][@type='float']]"
		[Register ("setPivotX", "(Landroid/graphics/drawable/RotateDrawable;F)V", "")]
		public static unsafe void SetPivotX (global::Android.Graphics.Drawables.RotateDrawable rotateDrawable, float value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (rotateDrawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) rotateDrawable).Handle);
			// Float pivot value passed unchanged to the Java helper.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setPivotX.(Landroid/graphics/drawable/RotateDrawable;F)V", __args);
			GC.KeepAlive (rotateDrawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setPivotY' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.RotateDrawable'] and parameter[2][@type='float']]"
		[Register ("setPivotY", "(Landroid/graphics/drawable/RotateDrawable;F)V", "")]
		public static unsafe void SetPivotY (global::Android.Graphics.Drawables.RotateDrawable rotateDrawable, float value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (rotateDrawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) rotateDrawable).Handle);
			// Mirrors SetPivotX; only the Java method name in the key differs, so a typo there
			// would fail at call time, not at build time.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setPivotY.(Landroid/graphics/drawable/RotateDrawable;F)V", __args);
			GC.KeepAlive (rotateDrawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setRadius' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.RippleDrawable'] and parameter[2][@type='int']]"
		[Register ("setRadius", "(Landroid/graphics/drawable/RippleDrawable;I)V", "")]
		public static unsafe void SetRadius (global::Android.Graphics.Drawables.RippleDrawable rippleDrawable, int value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (rippleDrawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) rippleDrawable).Handle);
			// The one wrapper whose target is a RippleDrawable; its signature names that class, so
			// other drawable types are refused by the C# parameter type.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setRadius.(Landroid/graphics/drawable/RippleDrawable;I)V", __args);
			GC.KeepAlive (rippleDrawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setStrokeColor' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='int']]"
		[Register ("setStrokeColor", "(Landroid/graphics/drawable/GradientDrawable;I)V", "")]
		public static unsafe void SetStrokeColor (global::Android.Graphics.Drawables.GradientDrawable drawable, int value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// The color is a raw int, so an int constant such as DefaultColor from Constants can
			// be passed as is.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setStrokeColor.(Landroid/graphics/drawable/GradientDrawable;I)V", __args);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setThickness' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='int']]"
		[Register ("setThickness", "(Landroid/graphics/drawable/GradientDrawable;I)V", "")]
		public static unsafe void SetThickness (global::Android.Graphics.Drawables.GradientDrawable drawable, int value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// Int thickness with signature ending I; its sibling SetThicknessRatio takes a float
			// instead.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setThickness.(Landroid/graphics/drawable/GradientDrawable;I)V", __args);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setThicknessRatio' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='float']]"
		[Register ("setThicknessRatio", "(Landroid/graphics/drawable/GradientDrawable;F)V", "")]
		public static unsafe void SetThicknessRatio (global::Android.Graphics.Drawables.GradientDrawable drawable, float value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// Float ratio, signature ending F.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setThicknessRatio.(Landroid/graphics/drawable/GradientDrawable;F)V", __args);
			GC.KeepAlive (drawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setToDegrees' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.RotateDrawable'] and parameter[2][@type='float']]"
		[Register ("setToDegrees", "(Landroid/graphics/drawable/RotateDrawable;F)V", "")]
		public static unsafe void SetToDegrees (global::Android.Graphics.Drawables.RotateDrawable rotateDrawable, float value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (rotateDrawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) rotateDrawable).Handle);
			__args [1] = new JniArgumentValue (value);
			// Paired with SetFromDegrees; both send a float to a RotateDrawable helper.
			_members.StaticMethods.InvokeVoidMethod ("setToDegrees.(Landroid/graphics/drawable/RotateDrawable;F)V", __args);
			GC.KeepAlive (rotateDrawable);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='CompatibleKt']/method[@name='setUseLevelForShape' and count(parameter)=2 and parameter[1][@type='android.graphics.drawable.GradientDrawable'] and parameter[2][@type='boolean']]"
		[Register ("setUseLevelForShape", "(Landroid/graphics/drawable/GradientDrawable;Z)V", "")]
		public static unsafe void SetUseLevelForShape (global::Android.Graphics.Drawables.GradientDrawable drawable, bool value)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (drawable == null ? IntPtr.Zero : ((global::Java.Lang.Object) drawable).Handle);
			// The bool becomes a JNI jboolean, matching Z in the signature.
			__args [1] = new JniArgumentValue (value);
			_members.StaticMethods.InvokeVoidMethod ("setUseLevelForShape.(Landroid/graphics/drawable/GradientDrawable;Z)V", __args);
			GC.KeepAlive (drawable);
		}

	}
}
