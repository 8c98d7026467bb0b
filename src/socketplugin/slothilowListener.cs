/*
 * Declares pull, start, jackpot and exception callbacks, where donestartlhilow takes
 * donepullhilow's ten parameters plus strlastcards. All four signatures match
 * slothilowbidaListener, so a class implementing both can share each method.
 */
using System;

namespace socketplugin
{
    public interface slothilowListener
    {
        void donepullhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, String strresult);

        void donestartlhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, String strresult, String strlastcards);

        void donegetjackpothilow(long jackport, int muccuoc);

        void exceptionpullhilow(String message);
    }
}
