/*
 * Holds the plug-in's license state in a single shared GalaxyLicenseManager. Validate reads
 * "licencia.lic" next to the given assembly and checks it with QLicense against a certificate
 * embedded in that assembly, then copies the license fields into private state. IsValid reports
 * whether the license is usable, including the expiry rule for temporary licenses. IsValidAddNew
 * and IsValidEdit also compare an item list against the licensed count. Until Validate succeeds,
 * the lazily created instance has no license and every check fails.
 */
using QLicense;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using VideoOS.Platform;
using TORDABEX.Galaxy.Common;
using TORDABEX.Galaxy.Common.License;

namespace TORDABEX.License.GalaxyMonitor
{
    public class GalaxyLicenseManager
    {
        const int MAX_ITEMS_PER_LICENSE = 10;
        #region private attributes
        DateTime _FechaCreacion = DateTime.Now;
        private int _diasActiva = 0;
        private bool _licenciaActiva = false;
        private byte[] _certPubicKeyData = null;
        private bool _licenciado = false;
        private int _numItemsLicenciados = 0;
        private string _lastmessage = string.Empty;
        private LicenseStatus _status = LicenseStatus.UNDEFINED;
        private GalaxyMonitorLicenseEntity _license;
        private static GalaxyLicenseManager _instance;
        #endregion
        #region Public members
        /// <summary>
        /// These properties read through Instance, so they always report the shared instance's
        /// state.
        /// </summary>
        public GalaxyMonitorLicenseEntity License { get { return Instance._license; } }
        public LicenseStatus Status
        {
            get
            {
                return Instance._status;
            }
        }

        #endregion
        #region constructor y singleton
        /// <summary>
        /// Constructor
        /// </summary>
        GalaxyLicenseManager() { }

        /// <summary>
        /// Singleton
        /// </summary>
        public static GalaxyLicenseManager Instance
        {
            // Creates an empty manager on first access. Its License stays null until Validate
            // runs.
            get
            {
                if (_instance == null)
                {
                    _instance = new GalaxyLicenseManager();
                }
                return _instance;
            }
        }
        #endregion

        public static void Validate(Assembly _assembly)
        {
            if (_instance == null)
            {
                _instance = new GalaxyLicenseManager();
            }
            // Resetting first means a failed validation does not leave an earlier license in
            // place. The copied fields set in the VALID branch are not reset here, so they keep
            // values from any earlier validation.
            _instance._license = null;
            _instance._lastmessage = string.Empty;
            _instance._status = LicenseStatus.UNDEFINED;
            try
            {
                //Leemos el certificado de clave publica para comprobar la firma de la licencia
                using (MemoryStream ms = new MemoryStream())
                {
                    // If the resource is missing, GetManifestResourceStream returns null and
                    // CopyTo throws. The catch below then drops the instance.
                    _assembly.GetManifestResourceStream("GalaxyMonitor.LicenseVerify.cer").CopyTo(ms);
                    _instance._certPubicKeyData = ms.ToArray();
                }
                //Obtenemos la licencia
                string licFile = _assembly.Location;
                // Keeps everything up to the last backslash of the assembly path. For example,
                // "D:\P\Galaxy.dll" becomes "D:\P\licencia.lic".
                licFile = licFile.Substring(0, licFile.LastIndexOf('\\') + 1) + "licencia.lic";
                LogInfo("Reading license from file: " + licFile);
                if (File.Exists(licFile))
                {
                    // The file text and the certificate bytes are passed in. The status and
                    // message come back through out parameters straight into the instance fields.
                    _instance._license = (GalaxyMonitorLicenseEntity)LicenseHandler.ParseLicenseFromBASE64String(typeof(GalaxyMonitorLicenseEntity), File.ReadAllText(licFile), _instance._certPubicKeyData, out _instance._status, out _instance._lastmessage);
                    LogInfo("License parsed ok");
                }
                else
                {
                    _instance._status = LicenseStatus.INVALID;
                    _instance._lastmessage = "El plugin no está activado.";
                    LogInfo("License is invalid");

                }

                // si todo va bien, guardamos el estado de la licencia en los atributos privados
                switch (_instance._status)
                {
                    // Only a VALID status copies the license fields. IsValid is then run on them,
                    // and its text replaces _lastmessage.
                    case LicenseStatus.VALID:
                        _instance._licenciado = _instance._license.Activada;
                        _instance._numItemsLicenciados = _instance._license.NumPaneles;
                        _instance._FechaCreacion = _instance._license.CreateDateTime;
                        _instance._diasActiva = _instance._license.NumDiasActivo;
                        _instance._licenciaActiva = _instance.IsValid(out _instance._lastmessage);
                        LogInfo("License status: " + _instance._lastmessage);
                        break;
                    default:
                        LogInfo($"No se ha podido validar la licencia. Status: {_instance._status}, File: {licFile}, LastMessage: {_instance._lastmessage}");
                        break;
                }
            }
            catch (Exception ex)
            {
                LogException(ex);
                // Any exception discards the singleton, so the next access to Instance returns a
                // fresh, unlicensed manager.
                _instance = null;
            }
        }
        /// <summary>
        /// The checks run in order and the first failing one decides the result. A license with
        /// Temporal false never expires.
        /// </summary>
        public bool IsValid(out string message)
        {
            if (_license == null)
            {
                message = LicenseMessages.NotAvailable;
                return false;
            }

            if (Status == LicenseStatus.CRACKED)
            {
                message = string.Format(LicenseMessages.LicenseCracked, _lastmessage);
                return false;
            }

            if (Status == LicenseStatus.UNDEFINED)
            {
                message = string.Format(LicenseMessages.LicenseUndefined, _lastmessage);
                return false;
            }
            if (Status == LicenseStatus.INVALID)
            {
                message = string.Format(LicenseMessages.LicenseInvalid, _lastmessage);
                return false;
            }

            if (_license.Activada == false)
            {
                message = LicenseMessages.IsNotActive;
                return false;
            }
            if (_license.Temporal == false)
            {
                message = LicenseMessages.IsActive;
                return true;
            }

            // The license stays active through its creation date plus NumDiasActivo days. With 30
            // days from day D, day D+30 still passes, and day D+31 is expired.
            if (DateTime.Today.AddDays(-_license.NumDiasActivo) > _license.CreateDateTime.Date)
            {
                message = LicenseMessages.Expired;
                return false;
            }
            else
            {
                message = LicenseMessages.IsActive;
                return true;
            }
        }
        /// <summary>
        /// Adding fails once the item count equals the licensed number.
        /// </summary>
        public bool IsValidAddNew(List<Item> items, out int remaining, out string message)
        {
            return IsValid(items, false, out remaining, out message);
        }

        /// <summary>
        /// Editing is still allowed when the count equals the licensed number. That is the only
        /// case where this differs from IsValidAddNew.
        /// </summary>
        public bool IsValidEdit(List<Item> items, out int remaining, out string message)
        {
            return IsValid(items, true, out remaining, out message);
        }

        /// <summary>
        /// With 5 licensed items: 3 items gives remaining 2 and true; 5 items returns true only
        /// when editing; 7 items gives remaining 0 and false. When the base check fails, its
        /// message is kept and remaining is 0.
        /// </summary>
        private bool IsValid(List<Item> items, bool isTryingToEdit, out int remaining, out string message)
        {
            // Items
            if (IsValid(out message))
            {
                // items must not be null, because Count is read without a check.
                int numItems = items.Count;
                remaining = MAX_ITEMS_PER_LICENSE;
                if (numItems == _numItemsLicenciados)
                {
                    message = string.Format(LicenseMessages.ItemsAvailable, 0);
                    if (isTryingToEdit)
                    {
                        return true;
                    }
                    return false;
                }
                else if (numItems < _numItemsLicenciados)
                {
                    remaining = _numItemsLicenciados - numItems;
                    message = string.Format(LicenseMessages.ItemsAvailable, remaining);
                    return true;
                }
                else
                {
                    remaining = 0;
                    message = LicenseMessages.NoMoreItemsAvailable;
                    return false;
                }
            }
            remaining = 0;
            return false;
        }

        /// <summary>
        /// Routes license log entries to the GalaxyLicense source.
        /// </summary>
        private static void LogException(Exception ex)
        {
            TORDABEX.Galaxy.Common.Logger.LogException(LoggerDefinitions.LogSources.GalaxyLicense, ex);
        }

        private static void LogInfo(string message)
        {
            TORDABEX.Galaxy.Common.Logger.LogInfo(LoggerDefinitions.LogSources.GalaxyLicense, message);
        }
    }
}
