/*
 * Declares pull, jackpot and exception callbacks, and its exceptionpullslotpoker signature matches
 * the one in slotvideopokerListener.
 */
using System;

namespace socketplugin
{
    public interface slotpokerListener
    {
        void donepullslotpoker(long idsession, int[] listcards, long slotwin, long moneyplayer, int betcoin, int cointype, int coderesult, String strresult);
        void donegetjackpotslotpoker(long jackport, int betcoin, int cointype);
        void exceptionpullslotpoker(String message);
    }
}
