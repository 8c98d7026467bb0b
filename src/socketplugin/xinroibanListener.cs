/*
 * Declares three callbacks that take pos, status and uid in that order, whereas doneroiban takes
 * the user id first.
 */
namespace socketplugin
{
    public interface xinroibanListener
    {
        void donexinroibanME(int pos, int status, int uid);
        void donexinroibannotify(int pos, int status, int uid);
        void donexinroibanClose(int pos, int status, int uid);
    }
}
