/*
 * Wraps the Java Constants class, whose only exposed value is an int named as a default color, and
 * its nested Companion class, which has no members beyond its wrapping constructor. Both types
 * follow one peer pattern: a static _members binding supplies the class handle and managed type
 * reported to the Java.Lang.Object base.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Top.Defaults.Drawabletoolbox
{
	// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='Constants']"
	[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/Constants", DoNotGenerateAcw=true)]
	public sealed partial class Constants : global::Java.Lang.Object {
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
		/// Binds the outer Java class once and is shared by every member of Constants.
		/// </summary>
		internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/Constants", typeof (Constants));

		internal Constants (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='Constants']/constructor[@name='Constants' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Constants () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creating a Java object when the base constructor already attached one.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			// Creating, adopting the local reference, then finishing must run in this order, since
			// FinishCreateInstance needs this bound to the new handle.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='Constants']/field[@name='DEFAULT_COLOR']"
		[Register ("DEFAULT_COLOR")]
		public const int DefaultColor = (int) -4560696;
		// Metadata.xml XPath class reference: path="/api/package[@name='top.defaults.drawabletoolbox']/class[@name='Constants$Companion']"
		[global::Android.Runtime.Register ("top/defaults/drawabletoolbox/Constants$Companion", DoNotGenerateAcw=true)]
		public sealed partial class Companion : global::Java.Lang.Object {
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
			/// The $ in the Java name marks Companion as a nested class of Constants; this binding
			/// is separate from the outer _members.
			/// </summary>
			internal static readonly JniPeerMembers _members = new XAPeerMembers ("top/defaults/drawabletoolbox/Constants$Companion", typeof (global::Top.Defaults.Drawabletoolbox.Constants.Companion));

			/// <summary>
			/// Only this constructor exists, so Companion is obtained by wrapping a Java reference
			/// rather than being created from C#.
			/// </summary>
			internal Companion (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}
		}
	}

}
