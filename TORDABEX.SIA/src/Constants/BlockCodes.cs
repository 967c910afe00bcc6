/*
 * One-byte block code values for a frame's second byte; Unknown is zero, returned when no byte
 * exists.
 */
namespace TORDABEX.SIA.Constants
{
    public enum BlockCodes
    {
        Config = 0x40,
        Ack = 0x38,
        Pin = 0x3f,
        EventDescriptor = 0x41,
        NewEvent = 0x4e,
        OldEvent = 0x4F,
        Id = 0x23,
        Control = 0x43,
        Extend = 0x58,
        Reject = 0x39,
        Unknown=0
    }
}
