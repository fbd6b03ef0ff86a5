/*
 * Carries a remaining time as a plain int, with no unit attached in the type.
 */
using System;

namespace SocketData.Lobby
{
	[Serializable]
	public class ntCheckServerData
	{
		public int dt_remain_time;
	}
}
