/*
 * Declares one callback that carries only a single Boolean.
 */
using System;

namespace socketplugin
{
    public interface endgameListener
    {
        void donereqendgame(Boolean og);
    }
}
