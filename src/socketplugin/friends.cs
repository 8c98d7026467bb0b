/*
 * One friend-list entry holding the user's ID, nick, name, xp, achievement, login state and vip
 * value exactly as passed to the constructor, with no checks.
 */
using UnityEngine;

namespace socketplugin
{
    public class friends
    {
        public int userid;//userid
        public string nick;//nick
        public string name;//name
        public long xp;//xp
        public long achievement;//achievement
        public int ilogin;//state login
        public int vip;//is vip
        public friends(int userid, string nick, string name, long xp, long achievement, int ilogin,int vip)
        {
            this.userid = userid;
            this.nick =nick ;
            this.name = name ;
            this.xp = xp ;
            this.achievement = achievement;
            this.ilogin = ilogin;
            this.vip = vip;
        }
    }
    
}
