/*
 * Declares a reconnect callback that carries ball state as int[] newpos and double[] newarc in
 * place of reconnectstartgameListener's position arrays and hole values. Its player, card, turn
 * and final eight-double blocks keep the same order.
 */
using System;

namespace socketplugin
{
    public interface reconnectstartgamecase2Listener
    {
        void donereconnectstartgamecase2(int[] suserids, String[] nicks, int[] levels, String[] names, long[] xps, int[] idsticks, int[] logins, long[] vips, int[] status, long money, float sxtimeline, Boolean hasshoted, int[] newpos, double[] newarc, int tableid, int tourid, byte numTotalMaxCard, byte numMaxCard, byte numMaxPlayer, byte numMaxPenalty, byte numCardEachPenalty, Boolean isMiddleHole, byte cardPointer, byte[] cards, byte[] cardsPosition, byte[] listPlayer, byte[] listPenalty, Boolean[] nhbihplayer, byte[] cardforfirstshot, int localballinupmiddle, int localballindownmiddle, int preturnplayer, int curturnplayer, int isaftershot, double dx, double dy, double dz, double hitx, double hity, double power, double cuex, double cuey);
    }
}
