/*
 * Declares one callback passing a numeric id with a message string.
 */
using System;

namespace socketplugin
{
    public interface centersendmessageListener
    {
        void notificationcentersendmessage(int id, String message);
    }



}
