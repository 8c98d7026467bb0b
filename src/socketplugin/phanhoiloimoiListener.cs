/*
 * Declares only an exception callback, which receives a message string.
 */
using System;

namespace socketplugin
{
    public interface phanhoiloimoiListener
    {
        void exceptionphanhoiloimoi(String message);
    }
}
