/*
 * Declares one parameterless callback, so it signals an event without data.
 */
namespace socketplugin
{
    public interface endtimelineListener
    {
        void doneendtimeline();
    }
}
