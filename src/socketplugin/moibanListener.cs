/*
 * Declares only an exception callback, which receives a message string.
 */
using System;

namespace socketplugin
{
    public interface moibanListener
    {
        void exceptionmoiban(String message);
    }
}
