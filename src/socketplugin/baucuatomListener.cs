/*
 * Each callback hands one server reply to the screen as plain values; failures come through the
 * last one as a single string.
 */
using System;

namespace socketplugin
{
    /// <summary>
    /// Bau cua tom ca dice betting.
    /// </summary>
    public interface baucuatomListener
    {
        void donepingrequest(long osesionid, byte ostatus, byte otypebet, int[] ouseronline, long[] ototalmoney);

        void doneguilenserverrequest(int ostatus);

        void doneketquabaucuatom(long osesionid, byte ostatus, byte[] resultofsession, long omoneywin, long omoneyplayer, byte[] ohistory, byte[] oxhistory, byte[] oposxhistory, byte otypebet);

        /// <summary>
        /// Starts with the same five values as donepingrequest, then adds the histories, the
        /// round's result and a money value.
        /// </summary>
        void donegettrangthaibaucuatom(long osesionid, byte ostatus, byte otypebet, int[] ouseronline, long[] ototalmoney, byte otimeremain, byte[] ochoncua, long[] odadattien, byte[] ohistory, byte[] oxhistory, byte[] oposxhistory, byte[] resultofsession, long money);

        void exceptionrequestbaucuatom(String notice2);
    }
}
