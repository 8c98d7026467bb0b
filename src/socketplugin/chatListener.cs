/*
 * Declares one callback passing a user id, a name and a message.
 */
using System;

namespace socketplugin
{
    public interface chatListener
    {
        void getmessagechat(int userid, String name, String messge);
    }



}
