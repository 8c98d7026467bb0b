/*
 * Declares one parameterless callback named donexepbong, carrying no data.
 */
namespace socketplugin
{
    public interface vebongListener
    {
        void donexepbong();
    }
}
