/*
 * Declares success and failure callbacks, neither carrying data.
 */
namespace socketplugin
{
    public interface updateavatarListener
    {
        void doneupdateavatar();

        void exceptionupdateavatar();
    }
}
