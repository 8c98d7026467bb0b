/*
 * Describes one table seat: the Player in it, null when empty, and a status int compared against
 * the byte constants. getuserid returns 0 for an empty seat.
 */
using AssemblyCSharp;

namespace socketplugin
{
    public class PosonTableInfo
    {
        public static byte EMPTY_POS = 0, HAS_USER_PLAYING = 1, HAS_USER_LOSEN = 127, HAS_USER_WAIT = 126, HAS_USER = 2;
        public Player player;
        public int status;
        public PosonTableInfo()
        {
            player = null;
            // Starts at 0, which equals EMPTY_POS.
            status = 0;
        }
        public int getuserid()
        {
            if (player != null)
            {
                return player.userid;
            }
            else return 0;
        }
        public void setStatus(int status)
        {
            this.status = status;
        }
        public int getStatus()
        { return this.status; }
    }
}
