/*
 * Declares pull, jackpot, miner and exception callbacks. donepullslot77777 takes the parameters of
 * slot777Listener's pull in the same order, then appends four miner and slotfree ints.
 * doneminer77777 passes maxmoney as an int but moneyplayer as a long.
 */
using System;

namespace socketplugin
{
    public interface slot77777Listener
    {
        void donepullslot77777(long idsession, int[] listlines, int[] listcells, long slotwin, long moneyplayer, int betcointype, int cointype, int coderesult, String strresult, int minerwin, int minerplayer, int slotfreewin, int slotfreeplayer);
        void donegetjackpotslot77777(long jackport, int betcointype, int cointype, int minerplayer, int slotfreeplayer);
        void doneminer77777(int istatus, int[] lstAwards, int maxmoney, int minerplayer, long moneyplayer);
        void exceptionpullslot77777(String message);
    }
}
