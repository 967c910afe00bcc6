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
    internal class UIMessagesAndLabels {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UIMessagesAndLabels() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GalaxyMonitor.Properties.UIMessagesAndLabels", typeof(UIMessagesAndLabels).Assembly);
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
        ///   Busca una cadena traducida similar a Abortar Armado.
        /// </summary>
        internal static string Command_Menu_AbortSet {
            get {
                return ResourceManager.GetString("Command_Menu_AbortSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Forzar Armado.
        /// </summary>
        internal static string Command_Menu_ForceSet {
            get {
                return ResourceManager.GetString("Command_Menu_ForceSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Apagar.
        /// </summary>
        internal static string Command_Menu_Off {
            get {
                return ResourceManager.GetString("Command_Menu_Off", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Excluir.
        /// </summary>
        internal static string Command_Menu_Omit {
            get {
                return ResourceManager.GetString("Command_Menu_Omit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Encender.
        /// </summary>
        internal static string Command_Menu_On {
            get {
                return ResourceManager.GetString("Command_Menu_On", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Armado Parcial.
        /// </summary>
        internal static string Command_Menu_PartialSet {
            get {
                return ResourceManager.GetString("Command_Menu_PartialSet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Armar.
        /// </summary>
        internal static string Command_Menu_Set {
            get {
                return ResourceManager.GetString("Command_Menu_Set", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Reset del sistema.
        /// </summary>
        internal static string Command_Menu_SystemReset {
            get {
                return ResourceManager.GetString("Command_Menu_SystemReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Dejar de excluir.
        /// </summary>
        internal static string Command_Menu_Unomit {
            get {
                return ResourceManager.GetString("Command_Menu_Unomit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Desarmar.
        /// </summary>
        internal static string Command_Menu_Unset {
            get {
                return ResourceManager.GetString("Command_Menu_Unset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a GRUPO.
        /// </summary>
        internal static string DIC_GROUP {
            get {
                return ResourceManager.GetString("DIC_GROUP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a GRUPOS.
        /// </summary>
        internal static string DIC_GROUPS {
            get {
                return ResourceManager.GetString("DIC_GROUPS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a SALIDA.
        /// </summary>
        internal static string DIC_OUTPUT {
            get {
                return ResourceManager.GetString("DIC_OUTPUT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a SALIDAS.
        /// </summary>
        internal static string DIC_OUTPUTS {
            get {
                return ResourceManager.GetString("DIC_OUTPUTS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PANEL.
        /// </summary>
        internal static string DIC_PANEL {
            get {
                return ResourceManager.GetString("DIC_PANEL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a PANELES.
        /// </summary>
        internal static string DIC_PANELS {
            get {
                return ResourceManager.GetString("DIC_PANELS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ZONA.
        /// </summary>
        internal static string DIC_ZONE {
            get {
                return ResourceManager.GetString("DIC_ZONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ZONAS.
        /// </summary>
        internal static string DIC_ZONES {
            get {
                return ResourceManager.GetString("DIC_ZONES", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Evento de Galaxy.
        /// </summary>
        internal static string GalaxyEventGroupName {
            get {
                return ResourceManager.GetString("GalaxyEventGroupName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Esta página le permite activar/desactivar el monitor de Galaxy.
        /// </summary>
        internal static string HelpPageDescription {
            get {
                return ResourceManager.GetString("HelpPageDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a ¿Habilitar?.
        /// </summary>
        internal static string LBL_ENABLED {
            get {
                return ResourceManager.GetString("LBL_ENABLED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Dirección Ip:.
        /// </summary>
        internal static string LBL_IPADDRESS {
            get {
                return ResourceManager.GetString("LBL_IPADDRESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Nombre:.
        /// </summary>
        internal static string LBL_NAME {
            get {
                return ResourceManager.GetString("LBL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Introduzca el Code PIN del panel:.
        /// </summary>
        internal static string LBL_PINCODE {
            get {
                return ResourceManager.GetString("LBL_PINCODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Monitor de Galaxy.
        /// </summary>
        internal static string LBL_PluginName {
            get {
                return ResourceManager.GetString("LBL_PluginName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Puerto de conexión:.
        /// </summary>
        internal static string LBL_PORT_CONNECT {
            get {
                return ResourceManager.GetString("LBL_PORT_CONNECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Puerto de escucha:.
        /// </summary>
        internal static string LBL_PORT_LISTENER {
            get {
                return ResourceManager.GetString("LBL_PORT_LISTENER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El sistema ha modificado la velocidad de transmisión del puerto serie en base a su conexión IP.
        /// </summary>
        internal static string MSG_BaudRateRequeried {
            get {
                return ResourceManager.GetString("MSG_BaudRateRequeried", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Es obligatorio indicar una dirección IP válida..
        /// </summary>
        internal static string MSG_GalaxyIPRequired {
            get {
                return ResourceManager.GetString("MSG_GalaxyIPRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Es obligatorio indicar un modelo de conexión:.
        /// </summary>
        internal static string MSG_GalaxyModelRequired {
            get {
                return ResourceManager.GetString("MSG_GalaxyModelRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Es obligatorio indicar un nombre válido..
        /// </summary>
        internal static string MSG_ItemNameRequired {
            get {
                return ResourceManager.GetString("MSG_ItemNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a El elemento no se ha instanciado.
        /// </summary>
        internal static string MSG_ITEMNULL {
            get {
                return ResourceManager.GetString("MSG_ITEMNULL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Es obligatorio indicar un puerto serie..
        /// </summary>
        internal static string MSG_PortNameRequired {
            get {
                return ResourceManager.GetString("MSG_PortNameRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Es obligatorio indicar el tiempo de espera de operación en milisegundos del protocolo del panel..
        /// </summary>
        internal static string MSG_ReadTimeOutRequired {
            get {
                return ResourceManager.GetString("MSG_ReadTimeOutRequired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Busca una cadena traducida similar a Es obligatorio indicar el tiempo de envío de datos en milisegundos del protocolo del panel..
        /// </summary>
        internal static string MSG_WriteTimeoutRequired {
            get {
                return ResourceManager.GetString("MSG_WriteTimeoutRequired", resourceCulture);
            }
        }
    }
}
