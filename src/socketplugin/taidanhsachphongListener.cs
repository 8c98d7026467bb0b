/*
 * Declares one parameterless callback, carrying no data.
 */
namespace socketplugin
{
    public interface taidanhsachphongListener
    {
        void donetaidanhsachphong();
    }
}
