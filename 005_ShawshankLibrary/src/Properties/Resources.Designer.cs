namespace ShawshankLibrary.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ShawshankLibrary.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static global::System.Drawing.Icon ActiLife {
            get {
                return ((global::System.Drawing.Icon)(ResourceManager.GetObject("ActiLife", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap ActiLife6Icon16x16 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ActiLife6Icon16x16", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap ActiLife6_NotPro_Msg {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ActiLife6_NotPro_Msg", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap ActiLife6_PlugIn_Img {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("ActiLife6_PlugIn_Img", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap actogram {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("actogram", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap arrow_refresh {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_refresh", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap arrow_refresh_small {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_refresh_small", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap box_down {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("box_down", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap box_open_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("box_open_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap cog_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("cog_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap control_play_blue {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("control_play_blue", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap cross_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("cross_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap display {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("display", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap document_inspector_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("document_inspector_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap document_split_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("document_split_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap door_out_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("door_out_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap download_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("download_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap events_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("events_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap flashlight_shine {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("flashlight_shine", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap flashlight_shine_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("flashlight_shine_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap folder_table_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("folder_table_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap heart_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("heart_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap help {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("help", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap help_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("help_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap lightbulb_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("lightbulb_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap measure_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("measure_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap no_inclinometer_data_2 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("no_inclinometer_data_2", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap page_white_acrobat_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("page_white_acrobat_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap page_white_code_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("page_white_code_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap page_white_paste_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("page_white_paste_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap printer_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("printer_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap table_select_all_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("table_select_all_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap walk_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("walk_16px", resourceCulture)));
            }
        }
        
        internal static global::System.Drawing.Bitmap world_go_16px {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("world_go_16px", resourceCulture)));
            }
        }
    }
}
