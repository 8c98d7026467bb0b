/*
 * Declares three success callbacks, only one carrying a game id, and an exception callback taking
 * a message.
 */
using System;

namespace socketplugin
{
    public interface loginListener
    {
        void doneloginvaomenu();

        void donelogindoivaoban();

        void donelogindoivaobangamecard(int gameid);

        void exceptionlogin(String message);
    }
}
