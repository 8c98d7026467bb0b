/*
 * Declares paired done and exception callbacks for nhanthuong, each taking a message.
 */
using System;

namespace socketplugin
{
    public interface inboxListener
    {
        void donenhanthuong(String message);

        void exceptionnhanthuong(String message);
    }
}
