namespace TORDABEX.Galaxy.Common.Configurations
{
    /// <summary>
    /// Indicates ZOne Type function
    /// </summary>
    public enum ZoneType
    {
        /// <summary>
        /// VOLUME DETECTOR
        /// </summary>
        Volume = 0,
        /// <summary>
        /// MAGNETIC CONTACT
        /// </summary>
        MagneticContact = 1,
        /// <summary>
        /// GLASS BREAK
        /// </summary>
        GlassBreak = 2,
        /// <summary>
        /// PANIC BUTTON
        /// </summary>
        PanicButton = 3,
        /// <summary>
        /// SEISMIC DETECTOR
        /// </summary>
        SeismicDetector = 4
    }
}
