/*
 * Declares a registration result callback with id, money, result code and string, and an exception
 * callback.
 */
using System;

namespace socketplugin
{
    public interface tournamentListener
    {
        void donetournamentreg(int tournamentid, long moneyplayer, int coderesult, String strresult);

        void exceptiontournamentreg(String message);
    }
}
