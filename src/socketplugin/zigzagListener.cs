/*
 * Declares a pull result callback with session, win, money, code and string, plus an exception
 * callback.
 */
using System;

namespace socketplugin
{
    public interface zigzagListener
    {
        void donepullzigzag(long idsession, long slotwin, long moneyplayer, int coderesult, String strresult);

        void exceptionpullzigzag (String message);
    }
}
