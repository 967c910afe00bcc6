/*
 * Sizing constants used by the id-to-number conversions: 8 zones and 4 outputs per expander, and
 * 16 expanders per bus.
 */
namespace TORDABEX.Galaxy.Common.Definitions
{
    public class GalaxyConstants
    {
        public const int EXPANDER_IN_BUS = 16;
        public const int EXTRA_EXPANDERS_BUS1RIO = 2;
        public const int BITS_PER_BYTE = 8;
        public const int ZONES_PER_EXPANDER = 8;
        public const int OFFSET_SWITCH_ON = ZONES_PER_EXPANDER;
        public const int OUTPUTS_PER_EXPANDER = 4;
        /// <summary>
        /// 136 is (32+2)*4, the output counterpart of ZONES_IN_MESSAGE_1.
        /// </summary>
        public const int OUTPUTS_IN_MESSAGE_1 = 136;
        public const int MAX_OUTPUTS = 264;
        public const int ZONES_IN_MESSAGE_1 = 272; //(32+2)*8
        public const int MAX_ZONES = 528;
    }
}
