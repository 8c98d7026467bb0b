/*
 * Declares one callback that carries only a single Boolean.
 */
using System;

namespace socketplugin
{
    public interface disconnectListener
    {
        void donedisconnect(Boolean og);
    }
}
