/*
 * Declares pull, start, jackpot and exception callbacks. donepullvideopoker and
 * donestartvideopoker take identical parameter lists, including the hand array and three long
 * mucdat values, so only the method called tells them apart. exceptionpullslotpoker shares its
 * signature with slotpokerListener.
 */
using System;

namespace socketplugin
{
    public interface slotvideopokerListener
    {
        void donepullvideopoker(int idgame, long idsession, int numhand, int[] listhand, long moneyplayer, long moneycuocbandau, long moneycuoc, int coderesult, String strresult, long mucdat1, long mucdat2, long mucdat3);
        void donestartvideopoker(int idgame, long idsession, int numhand, int[] listhand, long moneyplayer, long moneycuocbandau, long moneycuoc, int coderesult, String strresult, long mucdat1, long mucdat2, long mucdat3);
        void donegetjackpotvideopoker(long jackpot, int idgame);
        void exceptionpullslotpoker(String message);
    }
}
