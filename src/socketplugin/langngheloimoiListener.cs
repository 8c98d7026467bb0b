/*
 * Declares an invite callback whose login type is a byte, not the int used by donenhanduocloimoi.
 */
using System;

namespace socketplugin
{
    public interface langngheloimoiListener
    {
        void loimoi(int userid, string nick, byte ilogin, String name, long muccuocla, string avatar);
    }

}
