/*
 * Declares an enum with two communication module kinds, Ethernet and RS232.
 */
namespace TORDABEX.Galaxy.Common.Configurations
{
    public enum CommunicationModuleType
    { 
       Ethernet,
       RS232
    }
}
