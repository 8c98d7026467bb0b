/*
 * Pairs the string idquangcao with the integer idemail, both set by the constructor.
 */
namespace socketplugin
{
	public class quangcao
	{
		public int idemail;
		public string idquangcao = string.Empty;
		
		public quangcao(string idqc,int idm)
		{
			idquangcao = idqc;
			idemail = idm;
		}
	}

}
