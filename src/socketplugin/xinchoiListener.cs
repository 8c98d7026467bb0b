/*
 * Declares done and exception callbacks, plus one delivering a table id with its GameApp Player
 * array.
 */
using System;
using GameApp;

namespace socketplugin
{
    public interface xinchoiListener
    {
        void donexinchoi();

        void exceptionxinchoi(String message);

        void danhsachnguoichoi(int tableid, Player[] liplayer);
    }
}
