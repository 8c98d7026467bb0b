/*
 * Declares a Boolean donestartgamenow, which differs from capnhatroomcardListener's int overload.
 */
using System;

namespace socketplugin
{
    public interface startgamenowListener
    {
        void donestartgamenow(Boolean statusstartgame);
    }
}
