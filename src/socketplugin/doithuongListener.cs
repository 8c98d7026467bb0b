/*
 * Declares done and exception callbacks with message strings, plus one passing two int point
 * totals.
 */
using System;

namespace socketplugin
{
    public interface doithuongListener
    {
        void donedoithuong(String message);

        void exceptiondoithuong(String message);

        void donediemtiti(int ititiday,int ititiweek);

    }
}
