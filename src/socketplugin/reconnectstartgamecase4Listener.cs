/*
 * Declares a callback whose name and parameter types match reconnectstartgameListener exactly;
 * only the two middle-ball ints are named differently. A class implementing both interfaces gets
 * both calls in one public method, unless explicit interface implementation separates them.
 */
using System;

namespace socketplugin
{
    public interface reconnectstartgamecase4Listener
    {
        void donereconnectstartgame(int[] suserids, String[] nicks, int[] levels, String[] names, long[] xps, int[] idsticks, int[] logins, long[] vips, int[] status, long money, float sxtimeline, Boolean hasshoted, double[] sposx, double[] sposy, int[] singame, int snbih, int[] slocalbih, int slocalballfirsttouch, Boolean localfirstcontactinwall, Boolean localnewballinhole, Boolean localball0inhole, int localnumberballinwall, int tableid, int tourid, byte numTotalMaxCard, byte numMaxCard, byte numMaxPlayer, byte numMaxPenalty, byte numCardEachPenalty, Boolean isMiddleHole, byte cardPointer, byte[] cards, byte[] cardsPosition, byte[] listPlayer, byte[] listPenalty, Boolean[] nhbihplayer, byte[] cardforfirstshot, int localballinupmiddle, int localballindownmiddle, int preturnplayer, int curturnplayer, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey);
    }
}
