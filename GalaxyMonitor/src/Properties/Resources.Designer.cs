namespace GalaxyMonitor.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // StronglyTypedResourceBuilder generó automáticamente esta clase
    // a través de una herramienta como ResGen o Visual Studio.
    // Para agregar o quitar un miembro, edite el archivo .ResX y, a continuación, vuelva a ejecutar ResGen
    // con la opción /str o recompile su proyecto de VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GalaxyMonitor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Icono).
        /// </summary>
        internal static System.Drawing.Bitmap detector {
            get {
                object obj = ResourceManager.GetObject("detector", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Mapa de bits).
        /// </summary>
        internal static System.Drawing.Bitmap DummyItem {
            get {
                object obj = ResourceManager.GetObject("DummyItem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Icono).
        /// </summary>
        internal static System.Drawing.Bitmap galaxy {
            get {
                object obj = ResourceManager.GetObject("galaxy", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Icono).
        /// </summary>
        internal static System.Drawing.Bitmap group {
            get {
                object obj = ResourceManager.GetObject("group", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Galaxy_Disabled {
            get {
                object obj = ResourceManager.GetObject("Icon_Galaxy_Disabled", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Galaxy_Enabled {
            get {
                object obj = ResourceManager.GetObject("Icon_Galaxy_Enabled", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v1 {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v1", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v2_Partialset {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v2_Partialset", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v2_Set {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v2_Set", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v2_Unknown {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v2_Unknown", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v2_Unset {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v2_Unset", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v3_Partialset {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v3_Partialset", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v3_Set {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v3_Set", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v3_Unknown {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v3_Unknown", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Group_v3_Unset {
            get {
                object obj = ResourceManager.GetObject("Icon_Group_v3_Unset", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Output_Closed {
            get {
                object obj = ResourceManager.GetObject("Icon_Output_Closed", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Output_Open {
            get {
                object obj = ResourceManager.GetObject("Icon_Output_Open", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Unknown {
            get {
                object obj = ResourceManager.GetObject("Icon_Unknown", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Zone_UnknownStatus {
            get {
                object obj = ResourceManager.GetObject("Icon_Zone_UnknownStatus", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Zone_Volume_Alarm {
            get {
                object obj = ResourceManager.GetObject("Icon_Zone_Volume_Alarm", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Zone_Volume_Closed_Ok {
            get {
                object obj = ResourceManager.GetObject("Icon_Zone_Volume_Closed_Ok", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Icon similar a (Icono).
        /// </summary>
        internal static System.Drawing.Icon Icon_Zone_Volume_Omit {
            get {
                object obj = ResourceManager.GetObject("Icon_Zone_Volume_Omit", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Mapa de bits).
        /// </summary>
        internal static System.Drawing.Bitmap Logo_TORDABEX_firma {
            get {
                object obj = ResourceManager.GetObject("Logo_TORDABEX_firma", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (4.2) [103x38] 10 colores.
        /// </summary>
        internal static System.Drawing.Bitmap LogoTORDABEXLetras {
            get {
                object obj = ResourceManager.GetObject("LogoTORDABEXLetras", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (4.2) [23x27] 6 colores.
        /// </summary>
        internal static System.Drawing.Bitmap LogoTORDABEXLetrasSmall {
            get {
                object obj = ResourceManager.GetObject("LogoTORDABEXLetrasSmall", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Icono).
        /// </summary>
        internal static System.Drawing.Bitmap Server {
            get {
                object obj = ResourceManager.GetObject("Server", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Mapa de bits).
        /// </summary>
        internal static System.Drawing.Bitmap switchOutput {
            get {
                object obj = ResourceManager.GetObject("switchOutput", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Busca un recurso de tipo System.Drawing.Bitmap similar a (Icono).
        /// </summary>
        internal static System.Drawing.Bitmap WorkSpaceIcon {
            get {
                object obj = ResourceManager.GetObject("WorkSpaceIcon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
