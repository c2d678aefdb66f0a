/*
 * Exposes a Java layer-drawable builder and its nested Layer and Companion classes to C# by
 * forwarding each member over JNI to the Java object behind Handle. Each wrapper class holds one
 * static peer-members record that names its Java class, and every method looks up its Java method
 * ID the first time it runs, stores it in a static field, and reuses it afterward. The builder
 * setters pack their arguments into a stack-allocated JValue array, call the Java method, and wrap
 * the returned Java builder as a managed LayerDrawableBuilder, so calls can be chained until Build
 * returns an Android LayerDrawable. Layer exposes Java getter and setter pairs as C# properties
 * using the same lookup-then-call pattern. No managed instance fields hold builder or layer state,
 * so all of it lives on the Java side.
 */
using System;
using System.Linq;
using Android.Runtime;

namespace Top.Defaults.Drawabletoolbox {
	// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']"
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/LayerDrawableBuilder", DoNotGenerateAcw=true)]
	public sealed partial class LayerDrawableBuilder : global::Java.Lang.Object {
		/// <summary>
		/// Static peer-members record that ties this wrapper to its Java class by JNI name. The
		/// class handle, JniPeerMembers and ThresholdClass all read from this single object, so the
		/// name string must match the one in the Register attribute above.
		/// </summary>
		internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/LayerDrawableBuilder", typeof (LayerDrawableBuilder));

		/// <summary>
		/// JNI class handle used by every GetMethodID and NewObject call in this class. It is read
		/// through _members on each access rather than stored in a field of its own.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Lets the Java.Interop base class reach the same peer-members record that the static
		/// members here use.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report to the Java.Lang.Object base which Java class
		/// and managed type this wrapper binds. They pair class_ref with
		/// typeof(LayerDrawableBuilder).
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Must name this exact type, to match the Java class returned by ThresholdClass above.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (LayerDrawableBuilder); }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object. GetObject depends
		/// on this constructor when it turns a returned JNI reference into a managed
		/// LayerDrawableBuilder; transfer says whether the wrapper takes over that reference.
		/// </summary>
		internal LayerDrawableBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		/// <summary>
		/// Cached JNI method ID for the no-argument Java constructor. IntPtr.Zero means it has not
		/// been looked up yet.
		/// </summary>
		static IntPtr id_ctor;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/constructor[@name='LayerDrawableBuilder' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe LayerDrawableBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached to this wrapper, nothing more is created. Without
			// this check a second Java object could be made for a single managed wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// When the runtime type differs from LayerDrawableBuilder, the Java instance is
				// created from that runtime type through StartCreateInstance and
				// FinishCreateInstance, rather than from the plain Java class through NewObject
				// below.
				if (GetType () != typeof (LayerDrawableBuilder)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// FinishCreateInstance runs the ()V constructor on the instance that SetHandle
					// just stored, so it has to come after SetHandle and not before.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// Direct path: resolve the Java constructor with signature ()V once. NewObject
				// then creates the object, and TransferLocalRef hands the returned local reference
				// over to this wrapper.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				SetHandle (JNIEnv.NewObject (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// The following are fields from: Top.Defaults.Drawabletoolbox.LayerDrawableBuilder
		[Register ("DIMEN_UNDEFINED")]
		public const int DimenUndefined = unchecked((int) 0x80000000);

		/// <summary>
		/// Method ID cache for add(Drawable). Like every id_ field in this file, it starts at
		/// IntPtr.Zero and is filled on first use. GetMethodID searches for exactly the signature
		/// string given, so that string must match the Java method.
		/// </summary>
		static IntPtr id_add_Landroid_graphics_drawable_Drawable_;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='add' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
		[Register ("add", "(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Add (global::Android.Graphics.Drawables.Drawable drawable)
		{
			// Resolve the ID only on the first call; later calls skip the JNI lookup.
			if (id_add_Landroid_graphics_drawable_Drawable_ == IntPtr.Zero)
				id_add_Landroid_graphics_drawable_Drawable_ = JNIEnv.GetMethodID (class_ref, "add", "(Landroid/graphics/drawable/Drawable;)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				// One JValue slot per Java parameter, allocated on the stack and released when the
				// method returns. The order of the slots must follow the JNI signature.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (drawable);
			 // The Java method returns a builder reference. GetObject wraps it as a
			 // LayerDrawableBuilder and takes ownership of the local reference, which is what lets
			 // calls chain, as in builder.Add(a).Gravity(g).Build().
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_add_Landroid_graphics_drawable_Drawable_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed drawable wrapper reachable until the JNI call has returned.
				// Without it, the collector could finalize the wrapper while Java is still reading
				// the reference that was passed in.
				GC.KeepAlive (drawable);
			}
		}

		/// <summary>
		/// Cached ID for build(). That method takes no arguments, so no JValue array is built.
		/// </summary>
		static IntPtr id_build;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='build' and count(parameter)=0]"
		[Register ("build", "()Landroid/graphics/drawable/LayerDrawable;", "")]
		public unsafe global::Android.Graphics.Drawables.LayerDrawable Build ()
		{
			// Lookup happens once, as in every method here.
			if (id_build == IntPtr.Zero)
				id_build = JNIEnv.GetMethodID (class_ref, "build", "()Landroid/graphics/drawable/LayerDrawable;");
			// Wraps the Android LayerDrawable that Java returns; GetObject takes over the local
			// reference. Java produces the result from whatever the earlier chained calls have set
			// on the builder.
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.LayerDrawable> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Cached ID for gravity(int).
		/// </summary>
		static IntPtr id_gravity_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='gravity' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("gravity", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Gravity (int gravity)
		{
			// The int is passed through unchanged as a Java int; the managed side does not check
			// it.
			if (id_gravity_I == IntPtr.Zero)
				id_gravity_I = JNIEnv.GetMethodID (class_ref, "gravity", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (gravity);
			 // Returns the builder wrapper so the call can be chained.
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_gravity_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for height(int). The value is handed to Java as given, with no range check in
		/// C#.
		/// </summary>
		static IntPtr id_height_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='height' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("height", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Height (int height)
		{
			// First-call lookup of height(int).
			if (id_height_I == IntPtr.Zero)
				id_height_I = JNIEnv.GetMethodID (class_ref, "height", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (height);
			 // The result is the builder wrapped from the returned Java reference.
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_height_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for the single-value inset(int) overload. Its signature (I) sets it apart from
		/// the four-value overload below, so each overload needs its own ID field.
		/// </summary>
		static IntPtr id_inset_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='inset' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("inset", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Inset (int inset)
		{
			// First-call lookup of the one-argument inset overload.
			if (id_inset_I == IntPtr.Zero)
				id_inset_I = JNIEnv.GetMethodID (class_ref, "inset", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 // Forwards the single inset value and wraps the returned builder.
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_inset_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for inset(int, int, int, int). The signature (IIII) selects the four-value
		/// overload.
		/// </summary>
		static IntPtr id_inset_IIII;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='inset' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("inset", "(IIII)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Inset (int insetLeft, int insetTop, int insetRight, int insetBottom)
		{
			// First-call lookup of the four-argument inset overload.
			if (id_inset_IIII == IntPtr.Zero)
				id_inset_IIII = JNIEnv.GetMethodID (class_ref, "inset", "(IIII)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				// Four slots filled in the order left, top, right, bottom. Swapping two slots
				// would still compile but would send the values to the wrong sides; for example,
				// Inset(1, 2, 3, 4) sends left 1, top 2, right 3 and bottom 4.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (insetLeft);
				__args [1] = new JValue (insetTop);
				__args [2] = new JValue (insetRight);
				__args [3] = new JValue (insetBottom);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_inset_IIII, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for insetBottom(int). Each per-side setter has its own Java method and its own
		/// ID field.
		/// </summary>
		static IntPtr id_insetBottom_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetBottom' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("insetBottom", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetBottom (int inset)
		{
			// First-call lookup of insetBottom.
			if (id_insetBottom_I == IntPtr.Zero)
				id_insetBottom_I = JNIEnv.GetMethodID (class_ref, "insetBottom", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 // Forwards the value and wraps the returned builder.
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetBottom_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for insetEnd(int), the side-by-direction counterpart of insetRight.
		/// </summary>
		static IntPtr id_insetEnd_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetEnd' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("insetEnd", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetEnd (int inset)
		{
			// First-call lookup of insetEnd.
			if (id_insetEnd_I == IntPtr.Zero)
				id_insetEnd_I = JNIEnv.GetMethodID (class_ref, "insetEnd", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetEnd_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for insetLeft(int).
		/// </summary>
		static IntPtr id_insetLeft_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetLeft' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("insetLeft", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetLeft (int inset)
		{
			// First-call lookup of insetLeft.
			if (id_insetLeft_I == IntPtr.Zero)
				id_insetLeft_I = JNIEnv.GetMethodID (class_ref, "insetLeft", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetLeft_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for the one-value insetRelative(int) overload.
		/// </summary>
		static IntPtr id_insetRelative_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetRelative' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("insetRelative", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetRelative (int inset)
		{
			// First-call lookup of the one-argument insetRelative.
			if (id_insetRelative_I == IntPtr.Zero)
				id_insetRelative_I = JNIEnv.GetMethodID (class_ref, "insetRelative", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetRelative_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for insetRelative(int, int, int, int).
		/// </summary>
		static IntPtr id_insetRelative_IIII;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetRelative' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("insetRelative", "(IIII)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetRelative (int insetStart, int insetTop, int insetEnd, int insetBottom)
		{
			if (id_insetRelative_IIII == IntPtr.Zero)
				id_insetRelative_IIII = JNIEnv.GetMethodID (class_ref, "insetRelative", "(IIII)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				// Slots follow the order start, top, end, bottom, unlike Inset, which begins with
				// left and has right third. So InsetRelative(1, 2, 3, 4) puts 1 at start and 3 at
				// end.
				JValue* __args = stackalloc JValue [4];
				__args [0] = new JValue (insetStart);
				__args [1] = new JValue (insetTop);
				__args [2] = new JValue (insetEnd);
				__args [3] = new JValue (insetBottom);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetRelative_IIII, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for insetRight(int).
		/// </summary>
		static IntPtr id_insetRight_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetRight' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("insetRight", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetRight (int inset)
		{
			// First-call lookup of insetRight.
			if (id_insetRight_I == IntPtr.Zero)
				id_insetRight_I = JNIEnv.GetMethodID (class_ref, "insetRight", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetRight_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for insetStart(int).
		/// </summary>
		static IntPtr id_insetStart_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetStart' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("insetStart", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetStart (int inset)
		{
			// First-call lookup of insetStart.
			if (id_insetStart_I == IntPtr.Zero)
				id_insetStart_I = JNIEnv.GetMethodID (class_ref, "insetStart", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetStart_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for insetTop(int).
		/// </summary>
		static IntPtr id_insetTop_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='insetTop' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("insetTop", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder InsetTop (int inset)
		{
			// First-call lookup of insetTop.
			if (id_insetTop_I == IntPtr.Zero)
				id_insetTop_I = JNIEnv.GetMethodID (class_ref, "insetTop", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (inset);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_insetTop_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for modify, the ten-parameter method that takes a layer index, a drawable and
		/// eight int dimensions in a single call.
		/// </summary>
		static IntPtr id_modify_ILandroid_graphics_drawable_Drawable_IIIIIIII;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='modify' and count(parameter)=10 and parameter[1][@type='int'] and parameter[2][@type='android.graphics.drawable.Drawable'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int'] and parameter[7][@type='int'] and parameter[8][@type='int'] and parameter[9][@type='int'] and parameter[10][@type='int']]"
		[Register ("modify", "(ILandroid/graphics/drawable/Drawable;IIIIIIII)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Modify (int index, global::Android.Graphics.Drawables.Drawable drawable, int width, int height, int insetLeft, int insetTop, int insetRight, int insetBottom, int insetStart, int insetEnd)
		{
			// First-call lookup, using the full ten-parameter signature.
			if (id_modify_ILandroid_graphics_drawable_Drawable_IIIIIIII == IntPtr.Zero)
				id_modify_ILandroid_graphics_drawable_Drawable_IIIIIIII = JNIEnv.GetMethodID (class_ref, "modify", "(ILandroid/graphics/drawable/Drawable;IIIIIIII)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				// Ten slots, indexes 0 through 9, whose count equals the parameter count in the
				// signature. The order is index, drawable, width, height, then insets left, top,
				// right, bottom, start, end. For example, Modify(0, d, 10, 20, 1, 2, 3, 4, 5, 6)
				// puts 0 in slot 0, d in slot 1 and 6 in slot 9.
				JValue* __args = stackalloc JValue [10];
				__args [0] = new JValue (index);
				__args [1] = new JValue (drawable);
				__args [2] = new JValue (width);
				__args [3] = new JValue (height);
				__args [4] = new JValue (insetLeft);
				__args [5] = new JValue (insetTop);
				__args [6] = new JValue (insetRight);
				__args [7] = new JValue (insetBottom);
				__args [8] = new JValue (insetStart);
				__args [9] = new JValue (insetEnd);
			 // Java receives all ten values in one call, and the returned builder is wrapped for
			 // chaining.
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_modify_ILandroid_graphics_drawable_Drawable_IIIIIIII, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the drawable wrapper alive until Java has used the reference passed to
				// modify.
				GC.KeepAlive (drawable);
			}
		}

		/// <summary>
		/// Cached ID for padding(int), the single-value padding setter.
		/// </summary>
		static IntPtr id_padding_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='padding' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("padding", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Padding (int padding)
		{
			// First-call lookup of padding.
			if (id_padding_I == IntPtr.Zero)
				id_padding_I = JNIEnv.GetMethodID (class_ref, "padding", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_padding_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingBottom(int).
		/// </summary>
		static IntPtr id_paddingBottom_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingBottom' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingBottom", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingBottom (int padding)
		{
			// First-call lookup of paddingBottom.
			if (id_paddingBottom_I == IntPtr.Zero)
				id_paddingBottom_I = JNIEnv.GetMethodID (class_ref, "paddingBottom", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingBottom_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingEnd(int).
		/// </summary>
		static IntPtr id_paddingEnd_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingEnd' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingEnd", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingEnd (int padding)
		{
			// First-call lookup of paddingEnd.
			if (id_paddingEnd_I == IntPtr.Zero)
				id_paddingEnd_I = JNIEnv.GetMethodID (class_ref, "paddingEnd", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingEnd_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingLeft(int).
		/// </summary>
		static IntPtr id_paddingLeft_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingLeft' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingLeft", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingLeft (int padding)
		{
			// First-call lookup of paddingLeft.
			if (id_paddingLeft_I == IntPtr.Zero)
				id_paddingLeft_I = JNIEnv.GetMethodID (class_ref, "paddingLeft", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingLeft_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingMode(int). The mode is passed as a raw int, and the managed side
		/// does not check which values are accepted.
		/// </summary>
		static IntPtr id_paddingMode_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingMode' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingMode", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingMode (int mode)
		{
			// First-call lookup of paddingMode.
			if (id_paddingMode_I == IntPtr.Zero)
				id_paddingMode_I = JNIEnv.GetMethodID (class_ref, "paddingMode", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (mode);
			 // Forwards the mode and wraps the returned builder.
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingMode_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingRelative(int).
		/// </summary>
		static IntPtr id_paddingRelative_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingRelative' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingRelative", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingRelative (int padding)
		{
			// First-call lookup of paddingRelative.
			if (id_paddingRelative_I == IntPtr.Zero)
				id_paddingRelative_I = JNIEnv.GetMethodID (class_ref, "paddingRelative", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingRelative_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingRight(int).
		/// </summary>
		static IntPtr id_paddingRight_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingRight' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingRight", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingRight (int padding)
		{
			// First-call lookup of paddingRight.
			if (id_paddingRight_I == IntPtr.Zero)
				id_paddingRight_I = JNIEnv.GetMethodID (class_ref, "paddingRight", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingRight_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingStart(int).
		/// </summary>
		static IntPtr id_paddingStart_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingStart' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingStart", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingStart (int padding)
		{
			// First-call lookup of paddingStart.
			if (id_paddingStart_I == IntPtr.Zero)
				id_paddingStart_I = JNIEnv.GetMethodID (class_ref, "paddingStart", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingStart_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for paddingTop(int).
		/// </summary>
		static IntPtr id_paddingTop_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='paddingTop' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("paddingTop", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder PaddingTop (int padding)
		{
			// First-call lookup of paddingTop.
			if (id_paddingTop_I == IntPtr.Zero)
				id_paddingTop_I = JNIEnv.GetMethodID (class_ref, "paddingTop", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (padding);
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_paddingTop_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached ID for width(int), the counterpart of height(int) above.
		/// </summary>
		static IntPtr id_width_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/method[@name='width' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("width", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;", "")]
		public unsafe global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder Width (int width)
		{
			// First-call lookup of width.
			if (id_width_I == IntPtr.Zero)
				id_width_I = JNIEnv.GetMethodID (class_ref, "width", "(I)Ltop/defaults/drawabletoolbox/LayerDrawableBuilder;");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (width);
			 // Forwards the width and wraps the returned builder.
			 return global::Java.Lang.Object.GetObject<global::Top.Defaults.Drawabletoolbox.LayerDrawableBuilder> (JNIEnv.CallObjectMethod  (Handle, id_width_I, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Companion']"
		[Register ("top/defaults/drawabletoolbox/LayerDrawableBuilder$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
			/// <summary>
			/// Peer-members record for the nested Java class LayerDrawableBuilder$Companion. The
			/// dollar sign is the JNI form of a nested class name and must stay in the string.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/LayerDrawableBuilder$Companion", typeof (Companion));

			/// <summary>
			/// Companion's own class handle, separate from the outer builder's class_ref.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes Companion's peer members to the base class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Pairs Companion's Java class with its managed type for the base class.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Companion); }
			}

			/// <summary>
			/// The only constructor shown for Companion only wraps an existing Java reference, so
			/// instances here come from references rather than from new Java objects.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']"
		[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/LayerDrawableBuilder$Layer", DoNotGenerateAcw=true)]
		public sealed partial class Layer : global::Java.Lang.Object {
			/// <summary>
			/// Peer-members record for the nested Java class LayerDrawableBuilder$Layer, whose
			/// getters and setters are exposed as the properties below.
			/// </summary>
			internal static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/LayerDrawableBuilder$Layer", typeof (Layer));

			/// <summary>
			/// Layer's own class handle. Every ID lookup in Layer uses this handle, not the outer
			/// class's.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes Layer's peer members to the base class.
			/// </summary>
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Pairs Layer's Java class with typeof(Layer).
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (Layer); }
			}

			/// <summary>
			/// Wraps an existing Java Layer reference without constructing a new one.
			/// </summary>
			internal Layer (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached ID for the Java Layer constructor that takes a Drawable.
			/// </summary>
			static IntPtr id_ctor_Landroid_graphics_drawable_Drawable_;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/constructor[@name='Layer' and count(parameter)=1 and parameter[1][@type='android.graphics.drawable.Drawable']]"
			[Register (".ctor", "(Landroid/graphics/drawable/Drawable;)V", "")]
			public unsafe Layer (global::Android.Graphics.Drawables.Drawable drawable) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// If a Java peer is already attached, no further Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					// For a runtime type other than Layer, the Java instance is created from that
					// type, passing the drawable to both the start and finish steps.
					if (GetType () != typeof (Layer)) {
						SetHandle (
								global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "(Landroid/graphics/drawable/Drawable;)V", new JValue (drawable)),
								JniHandleOwnership.TransferLocalRef);
						// Runs the constructor with the same drawable argument on the instance
						// stored by SetHandle.
						global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "(Landroid/graphics/drawable/Drawable;)V", new JValue (drawable));
						return;
					}

					// Direct path: resolve the Java constructor taking a Drawable once, then
					// create the object and take ownership of its local reference.
					if (id_ctor_Landroid_graphics_drawable_Drawable_ == IntPtr.Zero)
						id_ctor_Landroid_graphics_drawable_Drawable_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Landroid/graphics/drawable/Drawable;)V");
					SetHandle (JNIEnv.NewObject (class_ref, id_ctor_Landroid_graphics_drawable_Drawable_, new JValue (drawable)), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Keeps the drawable wrapper reachable until construction has finished on
					// either path.
					GC.KeepAlive (drawable);
				}
			}

			/// <summary>
			/// The getter and setter behind the Drawable property each need their own cached ID.
			/// </summary>
			static IntPtr id_getDrawable;
			static IntPtr id_setDrawable_Landroid_graphics_drawable_Drawable_;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/method[@name='getDrawable' and count(parameter)=0]"
			public unsafe global::Android.Graphics.Drawables.Drawable Drawable {
				// The getter calls the Java getDrawable and wraps the reference it returns as an
				// Android Drawable.
				[Register ("getDrawable", "()Landroid/graphics/drawable/Drawable;", "GetGetDrawableHandler")]
				get {
					if (id_getDrawable == IntPtr.Zero)
						id_getDrawable = JNIEnv.GetMethodID (class_ref, "getDrawable", "()Landroid/graphics/drawable/Drawable;");
					// TransferLocalRef hands the returned local reference over to the wrapper that
					// GetObject produces.
					return global::Java.Lang.Object.GetObject<global::Android.Graphics.Drawables.Drawable> (JNIEnv.CallObjectMethod (Handle, id_getDrawable), JniHandleOwnership.TransferLocalRef);
				}
				[Register ("setDrawable", "(Landroid/graphics/drawable/Drawable;)V", "GetSetDrawable_Landroid_graphics_drawable_Drawable_Handler")]
				set {
					// First-call lookup of setDrawable.
					if (id_setDrawable_Landroid_graphics_drawable_Drawable_ == IntPtr.Zero)
						id_setDrawable_Landroid_graphics_drawable_Drawable_ = JNIEnv.GetMethodID (class_ref, "setDrawable", "(Landroid/graphics/drawable/Drawable;)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// CallVoidMethod is used because the Java setter returns nothing, so there is
					// no result to wrap.
					JNIEnv.CallVoidMethod (Handle, id_setDrawable_Landroid_graphics_drawable_Drawable_, __args);
					// Keeps the assigned drawable wrapper alive through the setter call.
					GC.KeepAlive (value);
				}
			}

			/// <summary>
			/// Getter and setter IDs for the int Gravity property.
			/// </summary>
			static IntPtr id_getGravity;
			static IntPtr id_setGravity_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='gravity' and @jni-type='int']"
			public unsafe int Gravity {
				[Register ("getGravity", "()I", "GetGetGravityHandler")]
				get {
					if (id_getGravity == IntPtr.Zero)
						id_getGravity = JNIEnv.GetMethodID (class_ref, "getGravity", "()I");
					// Int results come back as a plain value through CallIntMethod, so no wrapper
					// or reference ownership is involved.
					int __ret = JNIEnv.CallIntMethod (Handle, id_getGravity);
					return __ret;
				}
				[Register ("setGravity", "(I)V", "GetSetGravity_IHandler")]
				set {
					// First-call lookup of setGravity.
					if (id_setGravity_I == IntPtr.Zero)
						id_setGravity_I = JNIEnv.GetMethodID (class_ref, "setGravity", "(I)V");
					// A single slot holds the new int value for the Java setter.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setGravity_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for Height.
			/// </summary>
			static IntPtr id_getHeight;
			static IntPtr id_setHeight_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='height' and @jni-type='int']"
			public unsafe int Height {
				[Register ("getHeight", "()I", "GetGetHeightHandler")]
				get {
					// First-call lookup of getHeight.
					if (id_getHeight == IntPtr.Zero)
						id_getHeight = JNIEnv.GetMethodID (class_ref, "getHeight", "()I");
					int __ret = JNIEnv.CallIntMethod (Handle, id_getHeight);
					return __ret;
				}
				[Register ("setHeight", "(I)V", "GetSetHeight_IHandler")]
				set {
					// First-call lookup of setHeight.
					if (id_setHeight_I == IntPtr.Zero)
						id_setHeight_I = JNIEnv.GetMethodID (class_ref, "setHeight", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setHeight_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for InsetBottom.
			/// </summary>
			static IntPtr id_getInsetBottom;
			static IntPtr id_setInsetBottom_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='insetBottom' and @jni-type='int']"
			public unsafe int InsetBottom {
				[Register ("getInsetBottom", "()I", "GetGetInsetBottomHandler")]
				get {
					// First-call lookup of getInsetBottom.
					if (id_getInsetBottom == IntPtr.Zero)
						id_getInsetBottom = JNIEnv.GetMethodID (class_ref, "getInsetBottom", "()I");
					int __ret = JNIEnv.CallIntMethod (Handle, id_getInsetBottom);
					return __ret;
				}
				[Register ("setInsetBottom", "(I)V", "GetSetInsetBottom_IHandler")]
				set {
					// First-call lookup of setInsetBottom.
					if (id_setInsetBottom_I == IntPtr.Zero)
						id_setInsetBottom_I = JNIEnv.GetMethodID (class_ref, "setInsetBottom", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setInsetBottom_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for InsetEnd.
			/// </summary>
			static IntPtr id_getInsetEnd;
			static IntPtr id_setInsetEnd_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='insetEnd' and @jni-type='int']"
			public unsafe int InsetEnd {
				[Register ("getInsetEnd", "()I", "GetGetInsetEndHandler")]
				get {
					// First-call lookup of getInsetEnd.
					if (id_getInsetEnd == IntPtr.Zero)
						id_getInsetEnd = JNIEnv.GetMethodID (class_ref, "getInsetEnd", "()I");
					int __ret = JNIEnv.CallIntMethod (Handle, id_getInsetEnd);
					return __ret;
				}
				[Register ("setInsetEnd", "(I)V", "GetSetInsetEnd_IHandler")]
				set {
					// First-call lookup of setInsetEnd.
					if (id_setInsetEnd_I == IntPtr.Zero)
						id_setInsetEnd_I = JNIEnv.GetMethodID (class_ref, "setInsetEnd", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setInsetEnd_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for InsetLeft.
			/// </summary>
			static IntPtr id_getInsetLeft;
			static IntPtr id_setInsetLeft_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='insetLeft' and @jni-type='int']"
			public unsafe int InsetLeft {
				[Register ("getInsetLeft", "()I", "GetGetInsetLeftHandler")]
				get {
					// First-call lookup of getInsetLeft.
					if (id_getInsetLeft == IntPtr.Zero)
						id_getInsetLeft = JNIEnv.GetMethodID (class_ref, "getInsetLeft", "()I");
					int __ret = JNIEnv.CallIntMethod (Handle, id_getInsetLeft);
					return __ret;
				}
				[Register ("setInsetLeft", "(I)V", "GetSetInsetLeft_IHandler")]
				set {
					// First-call lookup of setInsetLeft.
					if (id_setInsetLeft_I == IntPtr.Zero)
						id_setInsetLeft_I = JNIEnv.GetMethodID (class_ref, "setInsetLeft", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setInsetLeft_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for InsetRight.
			/// </summary>
			static IntPtr id_getInsetRight;
			static IntPtr id_setInsetRight_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='insetRight' and @jni-type='int']"
			public unsafe int InsetRight {
				[Register ("getInsetRight", "()I", "GetGetInsetRightHandler")]
				get {
					// First-call lookup of getInsetRight.
					if (id_getInsetRight == IntPtr.Zero)
						id_getInsetRight = JNIEnv.GetMethodID (class_ref, "getInsetRight", "()I");
					int __ret = JNIEnv.CallIntMethod (Handle, id_getInsetRight);
					return __ret;
				}
				[Register ("setInsetRight", "(I)V", "GetSetInsetRight_IHandler")]
				set {
					// First-call lookup of setInsetRight.
					if (id_setInsetRight_I == IntPtr.Zero)
						id_setInsetRight_I = JNIEnv.GetMethodID (class_ref, "setInsetRight", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setInsetRight_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for InsetStart.
			/// </summary>
			static IntPtr id_getInsetStart;
			static IntPtr id_setInsetStart_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='insetStart' and @jni-type='int']"
			public unsafe int InsetStart {
				[Register ("getInsetStart", "()I", "GetGetInsetStartHandler")]
				get {
					// First-call lookup of getInsetStart.
					if (id_getInsetStart == IntPtr.Zero)
						id_getInsetStart = JNIEnv.GetMethodID (class_ref, "getInsetStart", "()I");
					int __ret = JNIEnv.CallIntMethod (Handle, id_getInsetStart);
					return __ret;
				}
				[Register ("setInsetStart", "(I)V", "GetSetInsetStart_IHandler")]
				set {
					// First-call lookup of setInsetStart.
					if (id_setInsetStart_I == IntPtr.Zero)
						id_setInsetStart_I = JNIEnv.GetMethodID (class_ref, "setInsetStart", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setInsetStart_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for InsetTop.
			/// </summary>
			static IntPtr id_getInsetTop;
			static IntPtr id_setInsetTop_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='insetTop' and @jni-type='int']"
			public unsafe int InsetTop {
				[Register ("getInsetTop", "()I", "GetGetInsetTopHandler")]
				get {
					// First-call lookup of getInsetTop.
					if (id_getInsetTop == IntPtr.Zero)
						id_getInsetTop = JNIEnv.GetMethodID (class_ref, "getInsetTop", "()I");
					int __ret = JNIEnv.CallIntMethod (Handle, id_getInsetTop);
					return __ret;
				}
				[Register ("setInsetTop", "(I)V", "GetSetInsetTop_IHandler")]
				set {
					// First-call lookup of setInsetTop.
					if (id_setInsetTop_I == IntPtr.Zero)
						id_setInsetTop_I = JNIEnv.GetMethodID (class_ref, "setInsetTop", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					JNIEnv.CallVoidMethod (Handle, id_setInsetTop_I, __args);
				}
			}

			/// <summary>
			/// Getter and setter IDs for Width, the last Layer property.
			/// </summary>
			static IntPtr id_getWidth;
			static IntPtr id_setWidth_I;
			// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='LayerDrawableBuilder']/class[@name='Layer']/field[@name='width' and @jni-type='int']"
			public unsafe int Width {
				[Register ("getWidth", "()I", "GetGetWidthHandler")]
				get {
					// First-call lookup of getWidth.
					if (id_getWidth == IntPtr.Zero)
						id_getWidth = JNIEnv.GetMethodID (class_ref, "getWidth", "()I");
					// Reads the width straight from the Java Layer; nothing is cached on the
					// managed side, so each read makes a JNI call.
					int __ret = JNIEnv.CallIntMethod (Handle, id_getWidth);
					return __ret;
				}
				[Register ("setWidth", "(I)V", "GetSetWidth_IHandler")]
				set {
					// First-call lookup of setWidth.
					if (id_setWidth_I == IntPtr.Zero)
						id_setWidth_I = JNIEnv.GetMethodID (class_ref, "setWidth", "(I)V");
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (value);
					// Writes the width into the Java Layer, and the next read of Width sees it
					// through getWidth.
					JNIEnv.CallVoidMethod (Handle, id_setWidth_I, __args);
				}
			}
		}
	}
}
