/*
 * Declares paired done and exception callbacks for muavip, each taking a message string.
 */
using System;

namespace socketplugin
{
    public interface muavipListener
    {
        void donemuavip(String message);

        void exceptionmuavip(String message);
    }
}
