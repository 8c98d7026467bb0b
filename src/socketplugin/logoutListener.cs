/*
 * Declares one parameterless callback, carrying no data.
 */
namespace socketplugin
{
    public interface logoutListener
    {
        void donelogout();
    }
}
