/*
 * Declares three result callbacks that share one signature (bet id, long player money, result
 * code, result string), plus one exception callback.
 */
using System;

namespace socketplugin
{
    public interface lotteryListener
    {
        void donelotterybet(int betid, long moneyplayer, int coderesult, String strresult);

        void donelotterysoccer(int betid, long moneyplayer, int coderesult, String strresult);

        void donelotterybida(int betid, long moneyplayer, int coderesult, String strresult);

        void exceptionlotterybet(String message);
    }
}
