#pragma warning disable 1591

namespace Xd6.Droid {
	
	
	public partial class Resource {
		
		/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/*" />
		public class Xml {
			
			// aapt resource value: 0x7f100000
			/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/String[@name=\"image_share_filepaths\"]/*" />
			public const int image_share_filepaths = 2131755008;
			
			// aapt resource value: 0x7f100001
			/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/String[@name=\"standalone_badge\"]/*" />
			public const int standalone_badge = 2131755009;
			
			// aapt resource value: 0x7f100002
			/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/String[@name=\"standalone_badge_gravity_bottom_end\"]/*" />
			public const int standalone_badge_gravity_bottom_end = 2131755010;
			
			// aapt resource value: 0x7f100003
			/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/String[@name=\"standalone_badge_gravity_bottom_start\"]/*" />
			public const int standalone_badge_gravity_bottom_start = 2131755011;
			
			// aapt resource value: 0x7f100004
			/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/String[@name=\"standalone_badge_gravity_top_start\"]/*" />
			public const int standalone_badge_gravity_top_start = 2131755012;
			
			// aapt resource value: 0x7f100005
			/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/String[@name=\"standalone_badge_offset\"]/*" />
			public const int standalone_badge_offset = 2131755013;
			
			// aapt resource value: 0x7f100006
			/// <include file="Resources.xmldoc"  path="Class[@name=\"Xml\"]/String[@name=\"xamarin_essentials_fileprovider_file_paths\"]/*" />
			public const int xamarin_essentials_fileprovider_file_paths = 2131755014;
			
			static Xml() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml() {
			}
		}
		
		/// <include file="Resources.xmldoc"  path="Class[@name=\"Styleable\"]/*" />
		public partial class Styleable {
			
			private Styleable() {
			}
		}
	}
}
#pragma warning restore 1591
