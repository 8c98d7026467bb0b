/*
 * Declares a parameterless updatemoney, an overload distinct from
 * updatemoneyshopgameplayListener's updatemoney(int, long).
 */
namespace socketplugin
{
    public interface updatemoneyslotmenuListener
    {
        void updatemoney();
    }
}
