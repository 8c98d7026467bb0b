/*
 * Records when the message with the given idmessage was sent and how long to wait for it; it only
 * stores these values.
 */
using UnityEngine;

namespace socketplugin
{
    public class messagetimeout
    {
        public double timesent;
        public double timeout;
        public int idmessage;
        public messagetimeout(int id,double time,double tout)
        {
            this.idmessage = id;
            this.timesent = time;
            this.timeout = tout;
        }
    }
}
