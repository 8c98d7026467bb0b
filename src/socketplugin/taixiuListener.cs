/*
 * Declares taixiu callbacks. donegettrangthaitaixiu starts with donepingrequest's seven parameters
 * in order, then adds otimeremain, ochoncua, odadattien, ohistory and resultofsession.
 * doneketquataixiu passes the coin type as a byte, while the others pass it as an int.
 */
using System;

namespace socketplugin
{
    public interface taixiuListener
    {
        // request taixiu
        void donepingrequest(long osesionid, int ostatus, int otypecoin, int ouseronlinexiu, int ouseronlinetai, long ototalmoneyxiu, long ototalmoneytai);

        void doneguilenserverrequest(int ostatus);

        void doneketquataixiu(long osesionid, int ostatus, int resultofsession, long omoneywin, long omoneyplayer, byte[] ohistory, byte otypecoin);

        void donegettrangthaitaixiu(long osesionid, int ostatus, int otypecoin, int ouseronlinexiu, int ouseronlinetai, long ototalmoneyxiu, long ototalmoneytai, int otimeremain, int ochoncua, long odadattien, byte[] ohistory, int resultofsession);

        void exceptionrequesttaixiu(String message);

    }
}
