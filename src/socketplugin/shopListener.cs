/*
 * Declares done and exception pairs for muagay, sudunggay, buybilling and buynapthecao. Here
 * donemuagay takes nothing, donesudunggay takes a stick id, and donenapgiftcode, which has no
 * exception pair, adds a long money value.
 */
using System;

namespace socketplugin
{
    public interface shopListener
    {
        void donemuagay();

        void exceptionmuagay(String message);

        void donesudunggay(int idstick);

        void exceptionsudunggay(String message);

        void donebuybilling(String message);

        void exceptionbuybilling(String message);

        void donebuynapthecao(String message);

        void exceptionbuynapthecao(String message);

        void donenapgiftcode(String message, long money);
    }
}
