/*
 * Declares a profile callback with a user id plus long and int statistics, and an exception
 * callback taking a message.
 */
using System;

namespace socketplugin
{
    public interface thongtinnguoichoiListener
    {
        void doneprofile(int userid, long moneymax, long moneyearn, long bestmoney, long totalball, long achi, int win, int total, int winconsec, long vip);

        void exceptionprofile(String message);
    }
}
