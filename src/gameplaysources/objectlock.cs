/*
 * Holds three static plain object instances that carry no data and exist only as shared
 * identities. It also holds objectmessagechat, a chat record whose sender id, name and text are
 * set once by its constructor.
 */
using AssemblyCSharp;
using socketplugin;
using System;
using UnityEngine;

namespace gameplaysources
{
    public class ObjectLock
    {
        public static object objlockplayer = new object();
        public static object objlocktable = new object();
        public static object objlockeventgame = new object();
        public ObjectLock() { }
    }
    public class objectmessagechat
    {
        public int userid;
        public string name, message;
        public objectmessagechat(int userid, String name, String message)
        {
            this.userid = userid;
            this.name = name;
            this.message = message;
        }
    }
}
