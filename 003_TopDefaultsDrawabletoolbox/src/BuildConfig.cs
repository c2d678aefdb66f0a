/*
 * Exposes the library's Java build settings to C# as constants and wraps the Java BuildConfig
 * class as a managed peer. The static _members binding supplies the class handle and managed type
 * that the overridden properties report. The public constructor reuses a handle the base
 * constructor may already have attached, and otherwise creates the Java object in two steps around
 * SetHandle.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox
{
	// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']"
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/BuildConfig", DoNotGenerateAcw=true)]
	public sealed partial class BuildConfig : global::Java.Lang.Object {
		/// <summary>
		/// Hides the base member of the same name so code referring to BuildConfig gets this Java
		/// class's handle, read from the cached peer type.
		/// </summary>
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
		/// Built once when the type is first used and read by every member here, so the Java class
		/// name must match exactly.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/BuildConfig", typeof (BuildConfig));

		/// <summary>
		/// Wraps an existing Java reference; transfer states whether this wrapper takes over that
		/// reference.
		/// </summary>
		internal BuildConfig (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe BuildConfig () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached, so no second one is made.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			// StartCreateInstance allocates the object for the ()V signature, SetHandle adopts the
			// local reference, and only then does FinishCreateInstance run the Java constructor
			// with this already bound.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']/field[@name='DEBUG']"
		[Register ("DEBUG")]
		public const bool Debug = false;

		// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']/field[@name='BUILD_TYPE']"
		[Register ("BUILD_TYPE")]
		public const string BuildType = "release";

		// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']/field[@name='APPLICATION_ID']"
		[Register ("APPLICATION_ID")]
		public const string ApplicationId = "top.defaults.drawabletoolbox";

		// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']/field[@name='VERSION_CODE']"
		[Register ("VERSION_CODE")]
		public const int VersionCode = 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']/field[@name='VERSION_NAME']"
		[Register ("VERSION_NAME")]
		public const string VersionName = "1.0";

		// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='BuildConfig']/field[@name='FLAVOR']"
		[Register ("FLAVOR")]
		public const string Flavor = "";
	}
}
