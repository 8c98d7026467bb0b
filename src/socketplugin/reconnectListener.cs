/*
 * Declares a success callback and a failure callback, neither carrying any data.
 */
namespace socketplugin
{
    public interface reconnectListener
    {
        void donereconnect();

        void exceptionreconnnect();
    }
}
