/*
 * Declares one callback passing a single byte.
 */
namespace socketplugin
{
    public interface xuly6timelineListener
    {
        void donexuly6timeline(byte bt);
    }
}
