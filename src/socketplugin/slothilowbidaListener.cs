/*
 * Declares the same four signatures as slothilowListener, so a class implementing both receives
 * both sets through one method per name unless it uses explicit implementation.
 */
using System;

namespace socketplugin
{
    public interface slothilowbidaListener
    {
        void donepullhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, String strresult);

        void donestartlhilow(int cmd, long idsession, int step, int card, long rewardlow, long rewardhi, long resultmoney, long moneyplayer, long moneycuoc, String strresult, String strlastcards);

        void donegetjackpothilow(long jackport, int muccuoc);

        void exceptionpullhilow(String message);
    }
}
