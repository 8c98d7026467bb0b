/*
 * Converts values to and from the big-endian byte stream inside a Message's BufferData. Every
 * reader pulls bytes one at a time from message.getBuffer().readByte() and assembles them most
 * significant byte first. Every writer reserves space with ensureAvail and then emits bytes in the
 * same order. Strings, byte blocks and arrays carry a 16-bit length prefix, written by writeShort
 * and read back by readShort, so a writer and its matching reader must be called in the same
 * sequence on both ends. The helpers int2Bytes, bytes2Int and bytes2Long use the same byte order
 * on plain arrays outside a Message.
 */
namespace socketplugin
{
    using System;
    using System.Text;

	public class myIO
	{
		public myIO()
		{
		}

		public static byte readByte(Message message)
		{
			byte byte0 = message.getBuffer().readByte();
			return byte0;
		}

		public static short readShort(Message message)
		{
			short word0 = 0;
			for (int i = 0; i < 2; i++)
			{
				// Shifting before OR-ing moves earlier bytes higher, and masking with 0xff stops a
				// byte's sign from spreading; for example 0x01 then 0x02 yields 258, and 0xFF 0xFF
				// yields -1 after the cast.
				word0 = (short) (word0 << 8);
				word0 = (short) (word0 | (short) ((int)0xff & message.getBuffer().readByte()));
			}

			return word0;
		}

		public static byte[] readBytes(Message message)
		{
			// The 2-byte prefix counts the raw bytes that follow, in the layout written by
			// write(byte[], int, int, Message).
			int len = readShort(message);
			byte[] bytes = message.getBuffer().readBytes(len);
			return bytes;
		}

		public static long readLong(Message message)
		{
			long word0 = 0;
			for (int i = 0; i < 8; i++)
			{
				word0 = word0 << 8;
				word0 = word0 | 0xff & message.getBuffer().readByte();
			}
			return word0;
		}

		public static double readDouble(Message message)
		{
			long word0 = 0;
			for(int i = 0; i < 8; i++)
			{
				word0 = word0 << 8;
				word0 = word0 | 0xff & message.getBuffer().readByte();
			}
			// The 8 bytes are the IEEE 754 bit pattern that writeDouble produces through
			// DoubleToInt64Bits, so a value survives the round trip exactly.
			return BitConverter.Int64BitsToDouble(word0);
		}

		public static int readInt(Message message)
		{
			int i = 0;
        	for(int j = 0; j < 4; j++)
        	{
	            i <<= 8;
	            i |= 0xff & message.getBuffer().readByte();
        	}
			return i;
		}

		public static bool readBoolean(Message message)
		{
			byte byte0 = message.getBuffer().readByte();
			// Only the byte value 1 maps to true; 0 and every other value read as false.
			return byte0 == 1;
		}

		public static char readChar(Message message)
		{
			short word0 = readShort(message);
			return (char)word0;
		}

		public static string readString(Message message)
		{
			// The prefix counts characters, not bytes, and each character then takes two bytes, so
			// "AB" arrives as 00 02 00 41 00 42.
			short word0 = readShort(message);
			StringBuilder stringbuilder = new StringBuilder(word0);
			for(int i = 0; i < word0; i++)
			{
				stringbuilder.Append(readChar(message));
			}

			return stringbuilder.ToString();
		}

		public static string[] readArrayString(Message message)
		{
			short word0 = readShort(message);
			string[] ret = new string[word0];
			for (int i = 0; i < word0; i++)
			{
				ret[i] = readString(message);
			}
			return ret;
		}

		public static int[] readArrayInt(Message message)
		{
			short word0 = readShort(message);
			int[] ret = new int[word0];
			for (int i = 0; i < word0; i++)
			{
				ret[i] = readInt(message);
			}
			return ret;
		}

		public static int[] readArrayByte(Message message)
		{
			short word0 = readShort(message);
			int[] ret = new int[word0];
			for (int i = 0; i < word0; i++)
			{
				// Each element is one unsigned byte widened to int (0..255), which is the
				// counterpart of writeArrayByte.
				ret[i] = readByte(message);
			}
			return ret;
		}

		public static void writeArrayInt(int[] ai, Message message)
		{
			writeShort((short)(ai.Length), message);
			for(int i = 0; i < ai.Length; i++)
			{
				writeInt(ai[i], message);
			}

		}
		
		public static void writeArrayByte(int[] ai, Message message)
		{
			
			writeShort((short)(ai.Length), message);
			for(int i = 0; i < ai.Length; i++)
			{
				// Only the low 8 bits of each int are written.
				writeByte(ai[i], message);
			}
		}

		public static void write(byte[] abyte0, int i, int j, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			// Reserves room for the 2-byte prefix plus the j payload bytes; the bytes written are
			// the j bytes of abyte0 starting at index i.
			bufferdata.ensureAvail(j + 2);
			writeShort(j, message);
			message.getBuffer().writeBytes(abyte0, i, j);
		}

		public static void writeByte(int i, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(1);
			message.getBuffer().writeByte((byte)i);
		}

		public static void writeBoolean(bool flag, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(1);
			if(flag)
			{
				message.getBuffer().writeByte(1);
			}
			else
			{
				message.getBuffer().writeByte(0);
			}
		}

		public static void writeInt(int i, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			
			bufferdata.ensureAvail(4);
			for(int j = 3; j >= 0; j--)
			{
				// Shifts of 24, 16, 8 and 0 emit the most significant byte first, so 0x01020304
				// becomes 01 02 03 04.
				message.getBuffer().writeByte((byte)(i >> (j * 8)));
			}
		}

		public static void writeShort(short word0, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(2);
			for(int i = 1; i >= 0; i--)
			{
				message.getBuffer().writeByte((byte)(word0 >> (i * 8)));
			}
		}

		public static void writeShort(int i, Message message)
		{
			// Keeps only the low 16 bits of i.
			writeShort((short)i, message);
		}

		public static void writeLong(long l, Message message)
		{
			BufferData bufferdata = message.getBuffer();
			bufferdata.ensureAvail(8);
			for(int i = 7; i >= 0; i--)
			{
				message.getBuffer().writeByte((byte)(int)(l >> i * 8));
			}
		}

		public static void writeDouble(double d, Message message)
		{
			writeLong(BitConverter.DoubleToInt64Bits(d),message);
		}
		public static void writeChar(char c, Message message)
		{
			short word0 = (short)c;
			writeShort(word0, message);
		}

		public static void writeString(string s, Message message)
		{
			if(s == null)
			{
				// A null string is written as an empty string, that is the two bytes 00 00, so
				// readString returns "" rather than null.
				s = "";
			}
			BufferData bufferdata = message.getBuffer();
			int i = s.Length;
			bufferdata.ensureAvail(4 + 2 * i);
			writeShort((short)i, message);
			for(int j = 0; j < i; j++)
			{
				short word0 = (short)s[j];
				writeShort(word0, message);
			}

		}

		public static void writeArrayString(string[] a, Message message)
		{
			writeShort((short)a.Length, message);
			for (int i = 0; i < a.Length; i++)
			{
				writeString(a[i], message);
			}
		}

		public static byte[] int2Bytes(int i)
		{
			byte[] result = new byte[4];

			for (int j = 3; j >= 0; j--)
			{
				// Fills the array from the last index backward, which gives the same big-endian
				// order as writeInt.
				result[j] = (byte)(i);
				i >>= 8;
			}

			return result;
		}

		public static int bytes2Int(byte[] abyte0)
		{
			int i = 0;
			for(int j = 0; j < 4; j++)
			{
				i <<= 8;
				// Reads only the first four bytes, so the caller must pass at least four or the
				// indexing throws.
				i |= 0xff & abyte0[j];
			}
			return i;
		}
		
		public static long bytes2Long(byte[] abyte0)
		{
			long i = 0;
			for(int j = 0; j < 8; j++)
			{
				i <<= 8;
				i |= 0xff & abyte0[j];
			}
			return i;
		}
	}

}
