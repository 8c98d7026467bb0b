/*
 * Declares one callback receiving a single string named linkupdate.
 */
using System;

namespace socketplugin
{
    public interface updateversionListener
    {
        void doneupdateversion(String linkupdate);
    }
}
