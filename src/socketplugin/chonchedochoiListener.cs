/*
 * Declares a parameterless success callback and a failure callback carrying a message.
 */
using System;

namespace socketplugin
{
    public interface chonchedochoiListener
    {
        void donedanhsachphong();

        void exceptionchonchedochoi(String message);
    }
}
