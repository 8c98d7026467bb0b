/*
 * Server replies reach the screen through these callbacks; donepingrequest and
 * doneguilenserverrequest share names with baucuatomListener's but take other arguments, so a
 * class implementing both interfaces holds two overloads of each.
 */
using System;

namespace socketplugin
{
    /// <summary>
    /// Big tai xiu with a jackpot.
    /// </summary>
    public interface bigtaixiuListener
    {
        void donepingrequest(long ping, byte result, int[] uUserBets, long[] lUserBets, int canbetred);

        void doneguilenserverrequest(byte nplacegame);

        void doneketquabigtaixiu(long jackpotsum, byte typemoney, byte result, long usermonney, long bankmonney, byte[] Position1, byte[] plateresult);

        void donegettrangthaibigtaixiu(long jackpotsum, byte typemoney, int[] totalbet_eachbet, long[] bet_eachbet, byte nbet, byte[] uBetStatus, long[] lBetUser, byte[] Position1, byte result, long userMayMan, byte[] BigTaiXiuPlateResult);

        void exceptionrequestbigtaixiu(String message);
    }
}
