using QLicense;
using System;

namespace TORDABEX.License.GalaxyMonitor
{
    /// <summary>
    /// Licence contents read by GalaxyLicenseManager: activation, number of panels and, for a
    /// temporary licence, the days it lasts from its creation date.
    /// </summary>
    public class GalaxyMonitorLicenseEntity : LicenseEntity
    {
        public bool Activada { get; set; }
        public bool Temporal { get; set; }
        public int NumPaneles { get; set; }
        public int NumDiasActivo { get; set; }
        public DateTime CreateDateTime { get; set; }
    }
}
