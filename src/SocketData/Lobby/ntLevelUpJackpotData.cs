/*
 * Carries a single big_money amount as a 64-bit integer.
 */
using System;

namespace SocketData.Lobby
{
	[Serializable]
	public class ntLevelUpJackpotData
	{
		public long big_money;
	}
}
