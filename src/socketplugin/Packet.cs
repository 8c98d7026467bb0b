/*
 * Holds one fragment's bytes together with its id and max values in mutable fields. PacketMessage
 * joins the getData() arrays of its fragments to rebuild a message.
 */
namespace socketplugin
{
	public class Packet
	{
		private byte[] data;

		private int id;

		private int max;

		public Packet(byte[] data, int id, int max)
		{
			this.data = data;
			this.id = id;
			this.max = max;
		}

		public byte[] getData()
		{
			return data;
		}

		public void setData(byte[] data)
		{
			this.data = data;
		}

		public int getId()
		{
			return id;
		}

		public void setId(int id)
		{
			this.id = id;
		}

		public int getMax()
		{
			return max;
		}

		public void setMax(int max)
		{
			this.max = max;
		}

	}
	
}
