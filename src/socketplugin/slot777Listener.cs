/*
 * Declares pull, jackpot and exception callbacks, where the session id, win, player money and
 * jackpot are long and the bet and coin types are int.
 */
using System;

namespace socketplugin
{
    public interface slot777Listener
    {
        void donepullslot777(long idsession, int[] listlines, int[] listcells, long slotwin, long moneyplayer, int betcointype, int cointype, int coderesult, String strresult);
        void donegetjackpotslot777(long jackport, int betcointype, int cointype);
        void exceptionpullslot777(String message);
    }
}
