/*
 * Names the two reminder kinds: MOT and service.
 */
namespace RalleLor.Communication.CustomerReminder
{
    public enum RemainderEnum
    {
        MOT,
        Service
    }

}
