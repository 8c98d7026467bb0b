/*
 * Declares one updatemoney callback passing a user id and a long money value.
 */
namespace socketplugin
{
    public interface updatemoneyshopgameplayListener
    {
        void updatemoney(int userid, long money);
    }
}
