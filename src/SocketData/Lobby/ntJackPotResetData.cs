/*
 * Carries a user name, a jackpot amount, and money values before and after the reset.
 */
using System;

namespace SocketData.Lobby
{
	[Serializable]
	public class ntJackpotResetData
	{
		public string str_jackpot_user_name;
		public long   n_jackpot_money;
		public long   prevMoney;
		public long   currentMoney;
    }
}
