/*
 * Reassembles one logical message from its fragments. The fragment array holds one slot per
 * expected packet, and checkfullpacket reports when every slot is filled. createMessage then joins
 * the slot data in array order and parses the result into a Message. A truncated buffer, a bad
 * length or any exception yields null instead of throwing.
 */
using System;
namespace socketplugin
{
    using System;
	public class PacketMessage
	{

		private int IDMessage;

		private Packet[] arraypacket;

		public PacketMessage(int idmessage, Packet[] arraypacket)
		{
			this.IDMessage = idmessage;
			this.arraypacket = arraypacket;
		}

		public Packet[] getArraypacket()
		{
			return arraypacket;
		}

		public void setArraypacket(Packet[] arrayPacket)
		{
			this.arraypacket = arrayPacket;
		}

		public bool checkfullpacket()
		{
			for (int i = 0; i < arraypacket.Length; i++)
			{
				if (arraypacket[i] == null)
				{
					return false;
				}
			}
			return true;
		}
		

		public Message createMessage()
		{
			// Fragments are joined by array index, so slot 0 must hold the first fragment; each
			// pass copies the bytes gathered so far, plus the next fragment, into a new array.
			byte[] allpacket = arraypacket[0].getData();
			for (int i = 1; i < arraypacket.Length; i++)
			{
				byte[] mergedArray = new byte[allpacket.Length + arraypacket[i].getData().Length];

				Array.Copy(allpacket, mergedArray, allpacket.Length);

				Array.Copy(arraypacket[i].getData(), 0, mergedArray, allpacket.Length, arraypacket[i].getData().Length);
				allpacket = mergedArray;
			}
			try
			{
				return getMessage(allpacket);
			}
			catch (Exception)
			{
				return null;
			}

		}

		/// <summary>
		/// Parses this layout: 1 byte type, 8 bytes send time, 1 byte compression flag, 4 bytes
		/// message id, 4 bytes payload length, the payload, then an optional 4-byte confirmation
		/// id; all integers are big-endian and decoded through myIO.
		/// </summary>
		private Message getMessage(byte[] array)
		{
			
			try
			{
				int pos = 0;
				if (array.Length < pos + 1)
				{
					return null;
				}
				byte messagetype = array[pos];
				pos++;
				if (array.Length < pos + 1)
				{
					return null;
				}
				byte[] time = new byte[8];
				for (int i = 0; i < 8; i++)
				{
					time[i] = array[pos];
					pos++;
				}
				long timesend = myIO.bytes2Long(time);
				
				byte compress = array[pos];
				pos++;
				if (array.Length < pos + 4)
				{
					return null;
				}

				byte[] Id = new byte[4];
				for (int i = 0; i < 4; i++)
				{
					Id[i] = array[pos];
					pos++;
				}
				int messageid = myIO.bytes2Int(Id);
				if (array.Length < pos + 4)
				{
					return null;
				}
				byte[] bytelength = new byte[4];
				for(int i = 0; i < 4; i++)
				{
					bytelength[i] = array[pos];
					pos++;
				}
				int length = myIO.bytes2Int(bytelength);
				
				// Rejects a length that runs past the buffer, is negative or exceeds 66000 bytes.
				if (array.Length < pos + length || length < 0 || length > 66000)
				{
					return null;
				}
				byte[] b = new byte[length];
				Buffer.BlockCopy(array, pos, b, 0, length);
				pos += length;
				// Only the flag value 1 triggers QuickLZ decompression; any other value leaves the
				// payload exactly as received.
				byte[] data = (compress == 1) ? QuickLZ.decompress(b) : b;

				if (data == null)
				{
					return null;
				}
				bool needConfirm = false;
				byte[] byteId = new byte[4];
				// A confirmation id is present only when exactly 4 bytes remain after the payload;
				// with the 18-byte header and a 10-byte payload, a 32-byte buffer sets needConfirm
				// and a 28-byte buffer does not.
				if (pos+4 == array.Length)
				{
					needConfirm = true;
					for (int i = 0; i < 4; i++)
					{
						byteId[i] = array[pos];
						pos++;
					}
				}
				// Also passes this object's IDMessage, so the built Message carries the reassembly
				// id.
				Message message = new Message(messagetype, data, messageid, timesend,IDMessage,needConfirm,myIO.bytes2Int(byteId));
				return message;
               
			}
			catch (Exception)
			{
				NGUIDebug.Log("loi lon trau cho nay");
				return null;
			}

		}
	}

}
