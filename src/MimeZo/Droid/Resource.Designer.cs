#pragma warning disable 1591

namespace MimeZo.Droid {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "12.2.0.155")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
        public class Animation
        {
            public const int abc_fade_in = 2130968576;
            public const int abc_fade_out = 2130968577;
            public const int abc_grow_fade_in_from_bottom = 2130968578;
            public const int abc_popup_enter = 2130968579;
            public const int abc_popup_exit = 2130968580;
            public const int abc_shrink_fade_out_from_bottom = 2130968581;
            public const int abc_slide_in_bottom = 2130968582;
            public const int abc_slide_in_top = 2130968583;
            public const int abc_slide_out_bottom = 2130968584;
            public const int abc_slide_out_top = 2130968585;
            public const int abc_tooltip_enter = 2130968586;
            public const int abc_tooltip_exit = 2130968587;
            public const int design_bottom_sheet_slide_in = 2130968588;
            public const int design_bottom_sheet_slide_out = 2130968589;
            public const int design_snackbar_in = 2130968590;
            public const int design_snackbar_out = 2130968591;
            public const int EnterFromLeft = 2130968592;
            public const int EnterFromRight = 2130968593;
            public const int ExitToLeft = 2130968594;
            public const int ExitToRight = 2130968595;

            static Animation()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Animation()
            {
            }
        }

        public class Animator
        {
            public const int design_appbar_state_list_animator = 2131034112;
            public const int design_fab_hide_motion_spec = 2131034113;
            public const int design_fab_show_motion_spec = 2131034114;
            public const int mtrl_btn_state_list_anim = 2131034115;
            public const int mtrl_btn_unelevated_state_list_anim = 2131034116;
            public const int mtrl_chip_state_list_anim = 2131034117;
            public const int mtrl_fab_hide_motion_spec = 2131034118;
            public const int mtrl_fab_show_motion_spec = 2131034119;
            public const int mtrl_fab_transformation_sheet_collapse_spec = 2131034120;
            public const int mtrl_fab_transformation_sheet_expand_spec = 2131034121;

            static Animator()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Animator()
            {
            }
        }

        public class Array
        {
            public const int document_types = 2131820544;

            static Array()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Array()
            {
            }
        }
    
		
		public partial class Style
		{
			
			static Style()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style()
			{
			}
		}
		
		public partial class Xml
		{
			// aapt resource value: 0x7f070000
			public const int cwac_camera_profile_htc_htc_mecha = 2131165184;
			
			// aapt resource value: 0x7f070001
			public const int cwac_camera_profile_htc_m7 = 2131165185;
			
			// aapt resource value: 0x7f070002
			public const int cwac_camera_profile_motorola_xt910_rtanz = 2131165186;
			
			// aapt resource value: 0x7f070003
			public const int cwac_camera_profile_samsung_corsicadd = 2131165187;
			
			// aapt resource value: 0x7f070004
			public const int cwac_camera_profile_samsung_d2att = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int cwac_camera_profile_samsung_d2spr = 2131165189;
			
			// aapt resource value: 0x7f070006
			public const int cwac_camera_profile_samsung_d2tmo = 2131165190;
			
			// aapt resource value: 0x7f070007
			public const int cwac_camera_profile_samsung_d2uc = 2131165191;
			
			// aapt resource value: 0x7f070008
			public const int cwac_camera_profile_samsung_d2vzw = 2131165192;
			
			// aapt resource value: 0x7f070009
			public const int cwac_camera_profile_samsung_gd1wifiue = 2131165193;
			
			// aapt resource value: 0x7f07000a
			public const int cwac_camera_profile_samsung_ja3gxx = 2131165194;
			
			// aapt resource value: 0x7f07000b
			public const int cwac_camera_profile_samsung_jflteuc = 2131165195;
			
			// aapt resource value: 0x7f07000c
			public const int cwac_camera_profile_samsung_kyleproxx = 2131165196;
			
			// aapt resource value: 0x7f07000d
			public const int cwac_camera_profile_samsung_m0xx = 2131165197;
			
			// aapt resource value: 0x7f07000e
			public const int cwac_camera_profile_samsung_m3xx = 2131165198;
			
			// aapt resource value: 0x7f07000f
			public const int cwac_camera_profile_samsung_yakju = 2131165199;
			
			// aapt resource value: 0x7f070010
			public const int file_paths = 2131165200;
			
			// aapt resource value: 0x7f070011
			public const int xamarin_essentials_fileprovider_file_paths = 2131165201;
			
			static Xml()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Xml()
			{
			}
		}
	
	}
}
#pragma warning restore 1591
