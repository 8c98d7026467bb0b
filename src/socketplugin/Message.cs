/*
 * Models one client–server message: a command byte, a BufferData payload, an acknowledgement ID
 * and a timestamp. The ID and timestamp are kept both as numbers and, once their setters run, as
 * big-endian bytes. The byte forms are filled only by setIDAck and setTimestamp, so after either
 * constructor getIDAack and getTimestamp return null until those setters are called. getpingtime
 * combines this message's timestamp with the session's ping samples to estimate the current time.
 */
using System;
using UnityEngine;

namespace socketplugin
{
    /**
     * Defines a message that will be sent between the client and server.
     */
    public class Message
    {
        private byte command_action;
        private byte[] idack;
        private byte[] btimestamp;
        private BufferData buffer_data; 
        public int ID;
        public int IDmessage;
        public bool bsecret;
        public int idsecret;
        public long timestamp;
        public byte quicklz;
        /** Constructor for the class. */
        public Message(byte byte0)
        {
            this.command_action = byte0;
            buffer_data = new BufferData();
        }
        public Message(byte byte0, byte[] abyte0,int ack,long time,int idmessage,bool isecret,int idsecret)
	    {
             this.timestamp = time;
            this.ID = ack;
            this.IDmessage = idmessage;
            this.bsecret = isecret;
            this.idsecret = idsecret;
            this.command_action = byte0;
            buffer_data = new BufferData(abyte0);
        } 
        /** Sets the acknowledgement ID */
        public void setIDAck(int id)
        {
            // Writes id most significant byte first, so id 258 gives {0, 0, 1, 2}. A negative id
            // keeps its two's-complement bytes.
            this.ID = id;
            idack = new byte[4];
            int index = 0;
            for (int i = 3; i >= 0; i--)
            {
                idack[index] = (byte)(id >> (i * 8));
                index++;
            }
        }
        // set tupdet ime
        public void setTimestamp(long time)
        {
            // Uses the same big-endian layout over eight bytes, so 258 becomes six zero bytes
            // followed by 1, 2.
            this.timestamp = time;
            btimestamp = new byte[8];
            int index = 0;
            for (int i = 7; i >= 0; i--)
            {
                btimestamp[index] = (byte)(time >> (i * 8));
                index++;
            }
        }
        /* get n time current client time */ 
        public double getpingtime()
        {
           if (ShareNetWork.session.liping105time.Count == 0)
                {
                    // With no ping samples there is nothing to average, so the caller gets 0
                    // rather than a time.
                    return 0;
                }
                double t0channel = 0;
                long  ts0 = 0;
                for (int i = 0; i < ShareNetWork.session.liping105time.Count; i++)
                {
                    t0channel += ShareNetWork.session.liping105time[i].tc0;
                    ts0 += ShareNetWork.session.liping105time[i].ts0;
                }
                t0channel = t0channel / ShareNetWork.session.liping105time.Count;
                // This is integer division and truncates: ts0 values 1000 and 1003 average to
                // 1001. tc0 is summed as a double and keeps its fraction.
                ts0 = ts0 / ShareNetWork.session.liping105time.Count;
                // Milliseconds elapsed locally since a fixed epoch, minus the average tc0, minus
                // how far this message's timestamp lies past the average ts0, plus the session's
                // own getpingtime result.
                double timenow =( (System.DateTime.Now - new System.DateTime(1990, 10, 20,0,0,0)).TotalMilliseconds - t0channel  - ( this.timestamp - ts0))  + ShareNetWork.session.getpingtime(); 
                return timenow;
        }
        /** Gets the buffer. Argument: A buffer_data containing the message. */
        public BufferData getBuffer()
        {
            return this.buffer_data;
        }
        /** Sets the buffer. Argument: Buffer. */
        public void setBuffer(BufferData bufferdata)
        {
            this.buffer_data = bufferdata;
        }
        /** Gets the command. Argument: The command index of the message. */
        public byte getCmd()
        {
            return command_action;
        }
        public byte[]  getIDAack()
        {
             return idack;
        }
        public byte[] getTimestamp()
        {
            return btimestamp;
           
        }
       // / **Sets the command. Argument: A command index. */
        protected void setCmd(byte byte0)
        {
           this.command_action = byte0;
        }
     
    }
}
