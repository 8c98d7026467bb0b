/*
 * Byte buffer with a single cursor shared by reads and writes. writeByte and readByte each fold
 * bytes into their own XOR parity, which callers reset before a message and read after it. Writes
 * never grow the array, so ensureAvail must come first.
 */
using System;   

namespace socketplugin
{
	public class BufferData
	{
		public BufferData()
		{
			array = new byte[0];
			position = 0;
		}
		public BufferData(byte[] abyte0)
		{
			array = abyte0;
			position = 0;
			length = abyte0.Length;
		}
		public void writeByte(byte byte0)
		{
			array[position++] = byte0;
			paritybit =  (byte)(paritybit ^ byte0);
			updateLength();
		}
		public void resetParityBit()
		{
			paritybit = 0;
		}

		byte paritybit;
		byte readparitybit;

		public byte getPatityBit()
		{
			return paritybit;
		}

		void updateLength()
		{
			if(position > length)
			{
				length = position;
			}
		}
		/// <summary>
		/// Grows the array to exactly position plus ii and copies only the first length bytes.
		/// </summary>
		public void ensureAvail(int ii)
		{
			int i = position + ii;
			if(i > array.Length)
			{
				byte[] abyte0 = new byte[i];
				Array.Copy(array, 0, abyte0, 0, length);
				array = abyte0;
			}
		}
		/// <summary>
		/// Unlike writeByte, this does not update paritybit.
		/// </summary>
		public void writeBytes(byte[] abyte0, int i, int j)
		{
			Array.Copy(abyte0, i, array, position, j);
			position += j;
			updateLength();
		}
		public byte readByte()
		{
			byte thebyte = array[position++];
			readparitybit =  (byte)(readparitybit ^ thebyte); 
			return thebyte;
		}
		public void resetReadParityBit()
		{
			readparitybit = 0;
		}
		public byte getReadPatityBit()
		{
			return readparitybit;
		}
		/// <summary>
		/// Does not update readparitybit, so bulk-read bytes are left out of the read parity.
		/// </summary>
		public byte[] readBytes(int i)
		{
			byte[] abyte0 = new byte[i];
			Array.Copy(array, position, abyte0, 0, i);
			position += i;
			return abyte0;
		}
		public byte[] getData()
		{
			return array;
		}
		public int getLength()
		{
			return length;
		}
		public int getPosition()
		{
			return position;
		}
		public void setPosition(int i)
		{
			position = i;
		}
		public int getCapacity()
		{
			return array.Length;
		}
		
		byte[] array;
		int length;
		int position;
	}//End of BufferData
}
