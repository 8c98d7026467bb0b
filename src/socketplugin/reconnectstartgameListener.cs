/*
 * Declares one callback delivering a whole table's state at once: per-player arrays, money,
 * timeline, ball positions and hole flags, card and penalty data, turn order, then eight doubles
 * from dx to cuey. Its name and parameter types match reconnectstartgamecase4Listener exactly, so
 * one public method in a class implementing both interfaces satisfies both.
 */
using System;

namespace socketplugin
{
    public interface reconnectstartgameListener
    {
        void donereconnectstartgame(int[] suserids, String[] nicks, int[] levels, String[] names, long[] xps, int[] idsticks, int[] logins, long[] vips, int[] status, long money, float sxtimeline, Boolean hasshoted, double[] sposx, double[] sposy, int[] singame, int snbih, int[] slocalbih, int slocalballfirsttouch, Boolean localfirstcontactinwall, Boolean localnewballinhole, Boolean localball0inhole, int localnumberballinwall, int tableid, int tourid, byte numTotalMaxCard, byte numMaxCard, byte numMaxPlayer, byte numMaxPenalty, byte numCardEachPenalty, Boolean isMiddleHole, byte cardPointer, byte[] cards, byte[] cardsPosition, byte[] listPlayer, byte[] listPenalty, Boolean[] nhbihplayer, byte[] cardforfirstshot, int ballinupmiddle, int ballindownmiddle, int preturnplayer, int curturnplayer, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey);
    }
}
